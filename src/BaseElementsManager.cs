/*
 * Abstract contract for editor screens that manage elements. It holds the selected element,
 * per-type sub-managers, a delete button and a title, and leaves hiding, info display and
 * selection handling to subclasses.
 */
using UnityEngine;

public abstract class BaseElementsManager : MonoBehaviour {

    public BaseElementManager baseElementManager;
    public BaseElementManager[] baseElementManagers;
    public GameObject deleteButton;
    public UnityEngine.UI.Text titleText;
    public BaseElement selectedElement;
    

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public abstract void HideAllElementManagers();
    public abstract void ShowMoreInfo();
    public abstract void SelectedElement(BaseElement baseElement);

    public abstract void SetBaseElementManager(BaseElementManager baseElementManager);

}
