/*
 * Binds dropdowns and a text field to one MailBoxElement. SetElement copies the element's size,
 * painted colour, custom colour and colour type into the controls. The Update methods write each
 * choice back and call Refresh so the element redraws. The colour type decides whether the colour
 * dropdown or the custom field is shown. SetElement has to run before any Update method, because
 * they all use mailBoxElement.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class MailBoxManagerWeb : BaseElementManager
{
    public MailBoxElement mailBoxElement;
    public QuarolinDropdown sizeTypeDropdown;
    public QuarolinDropdown colorTypeDropdown;
    public QuarolinDropdown colorDropdown;
    public UnityEngine.UI.InputField customColorInputField;

    public override void SetElement(BaseElement baseElement) {
        mailBoxElement = (MailBoxElement)baseElement;

        sizeTypeDropdown.value = (int)mailBoxElement.size;
        // Picks the dropdown index whose entry equals the current painted colour; if nothing
        // matches, colorDropdown keeps the value it already had.
        for (int i = 0; i < mailBoxElement.paintedColors.Length; i++) {
            if (mailBoxElement.paintedColor == mailBoxElement.paintedColors[i]) {
                colorDropdown.value = i;
                break;
            }
        }
        customColorInputField.text = mailBoxElement.customColor;
        colorTypeDropdown.value = mailBoxElement.GetColorType();
        // Called explicitly so that control visibility and the element's colour type follow the
        // value just loaded.
        UpdateColorType(colorTypeDropdown.value);
    }

    public void UpdateColor(int value) {
        mailBoxElement.paintedColor = mailBoxElement.paintedColors[value];
        mailBoxElement.Refresh();
    }

    public void UpdateColorType(int value) {
        // Both colour controls are hidden first, so at most one is visible afterwards; a value
        // outside 0 to 2 leaves both hidden and the colour type unchanged, but still refreshes.
        customColorInputField.gameObject.SetActive(false);
        colorDropdown.gameObject.SetActive(false);
        if (value == 0) {
            mailBoxElement.SetColorType(MailBoxElement.ColorType.STAINLESS_STEEL);
        } else if (value == 1) {
            mailBoxElement.colorType = MailBoxElement.ColorType.PAINTED;
            colorDropdown.gameObject.SetActive(true);

            // Reapplies the entry currently in the dropdown, so switching to painted uses that
            // colour straight away.
            UpdateColor(colorDropdown.value);
        } else if (value == 2) {
            mailBoxElement.colorType = MailBoxElement.ColorType.CUSTOM;
            customColorInputField.gameObject.SetActive(true);
        }
        mailBoxElement.Refresh();
    }


    public void UpdateSizeType(int i) {
        // Indexes other than 0 and 1 leave the size unchanged, but the element is still refreshed.
        if (i == 0)
        {
            mailBoxElement.size = MailBoxElement.Size.WIDE;
        }
        else if (i == 1)
        {
            mailBoxElement.size = MailBoxElement.Size.SLIM;
        }
        mailBoxElement.Refresh();
    }


    public void UpdateCustomColor(string customColorString) {
        mailBoxElement.customColor = customColorString;
        mailBoxElement.Refresh();
    }
}
