/*
 * Edits a NumberTextElement2 through text, font, size, colour-type and colour controls. SetElement
 * fills the controls from the element, and each update method pushes one control's value back
 * through the element's setters. Several methods also rewrite sizeText with the element's width
 * and height cut to whole centimetres. Update polls the size slider every frame, so slider changes
 * reach the element without a callback; it does nothing until SetElement has assigned textElement.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class NumberTextManagerWeb : BaseElementManager
{
    public NumberTextElement2 textElement;
    public InputField text;
    public QuarolinDropdown font;
    public QuarolinDropdown colorTypeDropdown;
    public QuarolinDropdown textColor;
    public Slider textSize;
    public InputField customColorInputField;
    public TabPage paintPage;

    public Text sizeText;

    // Update is called once per frame
    public void Update() {
        // Runs every frame, so the element's text size keeps being reset to the slider value.
        updateTextSize();
    }

    /// <summary>
    /// The parameter is ignored and the branch comes from colorTypeDropdown.value, which lets
    /// SetElement call this with 0 right after setting that dropdown.
    /// </summary>
    public void UpdateColorType(int i) {
        customColorInputField.gameObject.SetActive(false);
        textColor.gameObject.SetActive(false);
        // SetElement assigns (int)colorType to this dropdown, so indexes 0, 1 and 2 are read here
        // as stainless steel, painted and custom.
        if (colorTypeDropdown.value == 0) {
            textColor.gameObject.SetActive(false);
            textElement.SetColorType(NumberTextElement2.ColorType.STAINLESS_STEEL);
            UpdateStainlessSteel();
        } else if (colorTypeDropdown.value == 1) {
            textColor.gameObject.SetActive(true);
            textElement.SetColorType(NumberTextElement2.ColorType.PAINTED);
            UpdatePaintedColor();
        } else if (colorTypeDropdown.value == 2) {
            customColorInputField.gameObject.SetActive(true);
            textElement.SetColorType(NumberTextElement2.ColorType.CUSTOM);
            UpdateCustomColor();
        }
    }

    public void UpdateStainlessSteel() {
        textElement.SetStainlessSteelColor();
    }

    public void UpdateCustomColor() {
        string colorString = customColorInputField.text;
        textElement.SetCustomColor(colorString);
    }

    public void UpdatePaintedColor() {
        // textColor.value indexes paintedColors directly, so the dropdown entries must be in the
        // same order as that array.
        string colorString = textElement.paintedColors[textColor.value];
        textElement.SetPaintedColor(colorString);
    }

    public void updateText() {
        textElement.SetText(text.text);
        if (sizeText != null) {
            // Example: width 42.7 and height 10.2 show as "42 cm x 10 cm", because the int casts
            // truncate rather than round.
            sizeText.text = string.Empty + (int)textElement.width + " cm x " + (int)textElement.height + " cm";
        }
    }

    public void updateFont() {
        textElement.setFont(textElement.fonts[font.value]);
        if (sizeText != null) {
            sizeText.text = string.Empty + (int)textElement.width + " cm x " + (int)textElement.height + " cm";
        }
    }

    public void updateTextSize() {
        if (textElement == null) {
            return;
        }
        textElement.SetTextSize(textSize.value);
        if (sizeText != null) {
            sizeText.text = string.Empty + (int)textElement.width + " cm x " + (int)textElement.height + " cm";
        }
    }

    /// <summary>
    /// Shows the painted-colour controls and reapplies the selected painted colour; it leaves
    /// colorTypeDropdown's value and the element's colour type as they are.
    /// </summary>
    public void UpdateBacklight() {
        if (paintPage != null) {
            paintPage.interactable = true;
        }
        colorTypeDropdown.gameObject.SetActive(true);

        textColor.gameObject.SetActive(true);

        customColorInputField.gameObject.SetActive(false);

        UpdatePaintedColor();
    }


    public int GetColorDropdownValue(string color) {
        for (int i = 0; i < textElement.paintedColors.Length; i++) {
            if (textElement.paintedColors[i] == color) {
                return i;
            }
        }
        // A colour that is not in the list falls back to the first entry.
        return 0;
    }


    public int GetFontDropdownValue(string fontStr) {
        // Rebuilds the font options from the element's font list before searching, so the returned
        // index refers to the options just added.
        font.Clear();

        foreach(string fontSS in textElement.fonts)
        {
            font.Add(new Dropdown.OptionData(fontSS));

        }


        for (int i = 0; i < textElement.fonts.Length; i++) {
            if (textElement.fonts[i] == fontStr) {
                return i;
            }
           
        }
        // Falls back to index 0 when the font is not in the list.
        return 0;
    }

    public override void SetElement(BaseElement baseElement) {
        textElement = (NumberTextElement2)baseElement;

        text.text = textElement.text;
        // GetFontDropdownValue rebuilds the options before font.value is assigned, so the index
        // points into the current list.
        font.value = GetFontDropdownValue(textElement.font);
        textSize.value = textElement.fontSize;
        // Only the control for the stored colour type is filled; the other keeps whatever an
        // earlier element left in it.
        if (textElement.colorType == NumberTextElement2.ColorType.PAINTED) {
            textColor.value = GetColorDropdownValue(textElement.paintedColor);
        } else if (textElement.colorType == NumberTextElement2.ColorType.CUSTOM) {
            customColorInputField.text = textElement.customColor;
        }
        colorTypeDropdown.value = (int)textElement.colorType;
        // The argument is ignored; UpdateColorType reads the dropdown set on the line above and
        // reapplies the colour to the element.
        UpdateColorType(0);
    }

}
