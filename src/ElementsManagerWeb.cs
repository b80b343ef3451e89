/*
 * Web version of the properties panel. Titles go through Utility.GetLoc and fall back to the raw
 * title when it returns null, titleText and deleteButton may be left unassigned, and the entry
 * panel hides its delete button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementsManagerWeb : BaseElementsManager {
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	public void Init(){
		HideAllElementManagers();
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void SetBaseElementManager(BaseElementManager baseElementManager){
		this.baseElementManager = baseElementManager;
		// A null from GetLoc means no translation, so the untranslated title is shown.
		if (Utility.GetLoc (baseElementManager.title) != null) {
			titleText.text = Utility.GetLoc (baseElementManager.title);
		}else{
			titleText.text = baseElementManager.title;
		}
	}
	
	public override void SelectedElement(BaseElement baseElement){
		selectedElement = baseElement;
		
		HideAllElementManagers ();
		
		foreach(BaseElementManager o in baseElementManagers){
			print(o.elementType);	
			print(baseElement.elementType);	
			if(o.elementType == baseElement.elementType){
				o.gameObject.SetActive(true);
				o.SetElement(baseElement);
				
				if(titleText != null){
					if (Utility.GetLoc (o.GetTitle()) != null) {
						titleText.text = Utility.GetLoc(o.GetTitle());
					}else{
						titleText.text = o.GetTitle();
					}
				}
				
				// A match shows the delete button; the PANEL check below, run in the same pass,
				// can hide it again.
				if(deleteButton != null){
					deleteButton.SetActive(true);
				}
				
			}

			
			// The entry panel can't be deleted, so its delete button stays hidden.
			if(baseElement.elementType == BaseElement.PANEL && deleteButton != null){
				deleteButton.SetActive(false);
			}


		}
	}
	
	/// <summary>
	/// Unlike ElementsManager, this leaves the extra properties tab unchanged.
	/// </summary>
	public override void HideAllElementManagers(){
		foreach (BaseElementManager o in baseElementManagers) {
			o.gameObject.SetActive(false);
		}
		if(deleteButton != null){
			deleteButton.SetActive(true);
		}
		
	}
	
	public override void ShowMoreInfo(){
		print ("wiecej info o obiekcie type="+selectedElement.elementType);
	}
}
