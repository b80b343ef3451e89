using UnityEngine;

/// <summary>
/// A tap on a number text selects it.
/// </summary>
public class SelectableNumberElement : MonoBehaviour {

    public QuarolinNumberManager quarolinNumberManager;

    void OnMouseDown () {
        quarolinNumberManager.SetSelectedElement(GetComponent<BaseElement>());
    }
}
