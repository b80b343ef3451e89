/*
 * Edits a PanelElement's size, layout and finish from sliders and dropdowns, and shows its
 * dimensions as text. SetElement loads the element into the controls. The Update methods convert
 * slider centimetres to metres, write them back and refresh the dimension labels. The layout
 * decides whether the width slider drives the element's width or its height, with the height
 * slider driving the other. The colour type chooses whether the painted dropdown or the custom
 * field is visible.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MaterialUI;

public class PanelElementManagerWeb : BaseElementManager, IPointerUpHandler
{
    public Slider widthSlider;
    public Slider heightSlider;
    public Slider depthSlider;

    public PanelElement panelElement;

    public QuarolinDropdown layoutDropdown;
    public QuarolinDropdown colorTypeDropdown;
    public QuarolinDropdown colorDropdown;
    public UnityEngine.UI.InputField customColorInputField;
    public Text wholeDimmensions;
    public Text panelDimmensions;

    // Start is called before the first frame update
    void Start()
    {
        this.elementType = BaseElement.PANEL;
        this.title = "Panel";
    }

    public void OnPointerUp(PointerEventData eventData) {
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public override void SetElement(BaseElement baseElement) {
        panelElement = (PanelElement)baseElement;

        // Sliders work in cm while the element stores metres, hence the factor of 100; in vertical
        // layout they hold the height and width, as UpdateWidth and UpdateHeight read them.
        bool horizontal = panelElement.layout == PanelElement.Layout.HORIZONTAL;
        widthSlider.value = (horizontal ? panelElement.GetWidth() : panelElement.GetHeight())*100;
        heightSlider.value = (horizontal ? panelElement.GetHeight() : panelElement.GetWidth())*100;
        depthSlider.value = panelElement.GetDepth()*100;

        UpdateWholeDimmensions();
        // Selects and reapplies the stored painted colour; if no entry matches, the dropdown and
        // paintedColor stay unchanged.
        for (int i = 0; i < panelElement.paintedColors.Length; i++) {
            if (panelElement.paintedColor == panelElement.paintedColors[i]) {
                colorDropdown.value = i;
                UpdateColor(colorDropdown.value);
                break;
            }
        }
        customColorInputField.text = panelElement.customColor;
        colorTypeDropdown.value = panelElement.GetColorType();
        // Called explicitly so that control visibility and colorType follow the loaded value.
        UpdateColorType(colorTypeDropdown.value);
    }
    
    public void UpdateColor(int value) {
        panelElement.paintedColor = panelElement.paintedColors[value];
        panelElement.Refresh();
    }

    public void UpdateColorType(int value) {
        // Both colour controls are hidden first; a value outside 0 to 2 leaves both hidden and
        // colorType unchanged, but still refreshes.
        customColorInputField.gameObject.SetActive(false);
        colorDropdown.gameObject.SetActive(false);
        if (value == 0) {
            panelElement.colorType = PanelElement.ColorType.STAINLESS_STEEL;
        } else if (value == 1) {
            panelElement.colorType = PanelElement.ColorType.PAINTED;
            colorDropdown.gameObject.SetActive(true);

            // Reapplies the dropdown's current entry, so switching to painted uses that colour at
            // once.
            UpdateColor(colorDropdown.value);
        } else if (value == 2) {
            panelElement.colorType = PanelElement.ColorType.CUSTOM;
            customColorInputField.gameObject.SetActive(true);
        }
        panelElement.Refresh();
    }

    
    public void UpdateWidth() {
        // Example: slider 120 gives 1.2; in horizontal layout that is the width, otherwise it
        // becomes the height.
        float width = widthSlider.value/100;
        if (panelElement.layout == PanelElement.Layout.HORIZONTAL) {
            panelElement.SetWidth(width);
        } else {
            panelElement.SetHeight(width);
        }
        UpdateWholeDimmensions();

    }

    public void UpdateHeight() {
        float height = heightSlider.value / 100;
        if (panelElement.layout == PanelElement.Layout.HORIZONTAL) {
            panelElement.SetHeight(height);
        } else {
            panelElement.SetWidth(height);
        }

        UpdateWholeDimmensions();
    }

    public void UpdateDepth() {
        float depth = depthSlider.value / 100;
        panelElement.SetDepth(depth);
        UpdateWholeDimmensions();
    }

    public void UpdateCustomColor(string customColorString) {
        panelElement.customColor = customColorString;
        panelElement.Refresh();
    }


    /// <summary>
    /// The argument is ignored and layoutDropdown.value is read instead; this neither reloads the
    /// sliders nor refreshes the element, so the sliders keep their mapping from the old layout
    /// until SetElement runs again.
    /// </summary>
    public void UpdateLayout(int i) {
        if (layoutDropdown.value == 0) {
            panelElement.layout = PanelElement.Layout.HORIZONTAL;
        } else if (layoutDropdown.value == 1) {
            panelElement.layout = PanelElement.Layout.VERTICAL;
        }
    }

    public void UpdateWholeDimmensions() {
        // The overall label takes 5 cm off width and height but not depth, and F0 rounds to whole
        // centimetres; example: 1.2, 0.8 and 0.05 give "115cm x 75cm x 5cm".
        wholeDimmensions.text = string.Empty + (panelElement.GetWidth() * 100 - 5).ToString("F0") + "cm x " + (panelElement.GetHeight() * 100 - 5).ToString("F0") + "cm x " + (panelElement.GetDepth()*100).ToString("F0") + "cm";

        // panelDimmensions is optional; when present it shows the sizes without that reduction,
        // e.g. "120cm x 80cm x 5cm" for the same panel.
        if (panelDimmensions != null) {
            panelDimmensions.text = string.Empty + (panelElement.GetWidth() * 100).ToString("F0") + "cm x " + (panelElement.GetHeight() * 100).ToString("F0") + "cm x " + (panelElement.GetDepth() * 100).ToString("F0") + "cm";
        }

    }

}
