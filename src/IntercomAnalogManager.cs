/*
 * Property panel for an intercom. SetElement binds the element and preloads the dropdown with its
 * count; updateElement writes the selection back.
 */
using UnityEngine;
using MaterialUI;

public class IntercomAnalogManager : BaseElementManager {

	public IntercomAnalogElement intercomAnalogElement;
	
	public MaterialDropdown intercoms;
	

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	

	
	public void updateElement(){
		
		// currentlySelected is stored unchanged as the count, so dropdown entries must line up
		// with counts starting at 0.
		intercomAnalogElement.intercoms = intercoms.currentlySelected ;
	}
	
	public override void SetElement(BaseElement baseElement){
		intercomAnalogElement = (IntercomAnalogElement)baseElement;
		intercoms.currentlySelected = intercomAnalogElement.intercoms;
	}

}
