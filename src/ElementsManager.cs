/*
 * Properties panel for the selected scene element. On start it collects the child
 * BaseElementManagers and hides them. SelectedElement activates the one whose elementType matches,
 * hands it the element, shows its title and returns to the first tab. HideAllElementManagers also
 * locks the extra properties tab and shows the delete button, so every selection starts from that
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementsManager : BaseElementsManager {

	public MaterialUI.TabView tabView;
	BaseElementManager baseElementManager;
	public MaterialUI.TabPage pageProperites;
	public MaterialUI.TabPage pageExtraProperties;

	BaseElementManager[] baseElementManagers;

	public GameObject deleteButton;

	public Text titleText;

	public BaseElement selectedElement;

	// Use this for initialization
	void Start () {
		Init();
	}

	public void Init(){
		// Collected once and skips inactive children by default, so managers added or inactive at
		// this point are never shown.
		baseElementManagers = GetComponentsInChildren<BaseElementManager> ();
		HideAllElementManagers();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void SetBaseElementManager(BaseElementManager baseElementManager){
		this.baseElementManager = baseElementManager;
		titleText.text = baseElementManager.title;
	}

	public override void SelectedElement(BaseElement baseElement){
		selectedElement = baseElement;

		HideAllElementManagers ();

		// If several managers match, all are activated and the last one's title is kept.
		foreach(BaseElementManager o in baseElementManagers){
			if(o.elementType == baseElement.elementType){
				o.gameObject.SetActive(true);
				o.SetElement(baseElement);

				titleText.text = o.GetTitle();

				

			}

			// Runs on every loop pass. The mailbox unlocks the extra properties tab and hides the
			// delete button, undoing the reset above.
			if(baseElement.elementType == BaseElement.MAILBOX){
				pageExtraProperties.interactable = true;
				deleteButton.SetActive(false);
			}

			// Runs once per manager in the loop, with the same result as once.
			tabView.SetPage(0);
		}
	}

	public override void HideAllElementManagers(){
		foreach (BaseElementManager o in baseElementManagers) {
			o.gameObject.SetActive(false);
		}
		pageExtraProperties.interactable = false;
		deleteButton.SetActive(true);
	}

	public override void ShowMoreInfo(){
		print ("wiecej info o obiekcie type="+selectedElement.elementType);
	}
}
