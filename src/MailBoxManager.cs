using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

public class MailBoxManager : BaseElementManager
{
    public MailBoxElement mailBoxElement;

    public Material[] paintedMaterials;
    public Material stainlessSteelMaterial;

    public MaterialDropdown colorTypeDropdown;
    public MaterialDropdown colorDropdown;

    // Start is called before the first frame update
    void Start()
    {
        title = "Skrzynka pocztowa";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateElement()
    {
        
    }

    /// <summary>
    /// Listeners are removed before they are added, so selecting the element again keeps one
    /// handler on each dropdown.
    /// </summary>
    public override void SetElement(BaseElement baseElement)
    {
        this.mailBoxElement = (MailBoxElement)baseElement;

        colorTypeDropdown.onItemSelected.RemoveListener(UpdateColorType);
        colorDropdown.onItemSelected.RemoveListener(UpdateColorType);
        colorTypeDropdown.onItemSelected.AddListener(UpdateColorType);
        colorDropdown.onItemSelected.AddListener(UpdateColorType);

        // The dropdown index is taken straight from the enum int, so the dropdown entries must
        // follow the ColorType order.
        colorTypeDropdown.currentlySelected = mailBoxElement.GetColorType();
        UpdateColorType(1);
    }

    public void UpdateColorType(int i)
    {
        if(colorTypeDropdown.currentlySelected == 0)
        {
            //stainles steel
            colorDropdown.gameObject.SetActive(false);
        } else if(colorTypeDropdown.currentlySelected == 1)
        {
            //painted
            colorDropdown.gameObject.SetActive(true);

            if(colorDropdown.currentlySelected >= 0 && colorDropdown.currentlySelected < paintedMaterials.Length)
            {
                
            }
        }
    }
}
