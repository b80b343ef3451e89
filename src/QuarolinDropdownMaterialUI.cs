using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MaterialUI;

/// <summary>
/// Exposes a MaterialUI dropdown through the QuarolinDropdown interface; the selected index is read
/// from and written to the dropdown's currentlySelected directly.
/// </summary>
public class QuarolinDropdownMaterialUI : QuarolinDropdown
{
    public MaterialDropdown materialDropdown;

    public override int value {
        get{
            print("QUAROLIN DROPDOWN GET value=" + materialDropdown.currentlySelected);
            return materialDropdown.currentlySelected;

        }
        set{
            print("QUAROLIN DROPDOWN SET value=" + value);
            materialDropdown.currentlySelected=value;
        }
    }
    // Use this for initialization
    void Start () {
        // The field is overwritten here, so any reference assigned in the inspector is replaced by
        // the component on this same object.
        materialDropdown = GetComponent<MaterialDropdown> ();


    }

    public override void Clear()
    {

    }
    public override void Add(object value)
    {
    }

    // Update is called once per frame
    void Update () {

    }
}
