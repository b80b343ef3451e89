using UnityEngine;

/// <summary>
/// A tap on a panel part selects it.
/// </summary>
public class SelectableElement : MonoBehaviour {

    public QuarolinPanelManager quarolinPanelManager;

    void OnMouseDown () {
        quarolinPanelManager.SetSelectedElement(GetComponent<BaseElement>());
    }
}
