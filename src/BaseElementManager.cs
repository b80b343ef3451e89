using UnityEngine;

/// <summary>
/// Property screen for one element type: the elements managers show the one whose elementType
/// matches the selected element, under its title.
/// </summary>
public abstract class BaseElementManager : MonoBehaviour {

    public string title;
    public int elementType;

    public abstract void SetElement(BaseElement baseElement);

    public string GetTitle() {
        return title;
    }
}
