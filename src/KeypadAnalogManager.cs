/*
 * Mobile property panel for keypads. SetElement copies the element's flag into the MaterialUI
 * checkbox, updateElement copies it back, and Start sets the title.
 */
using UnityEngine;
using MaterialUI;

public class KeypadAnalogManager : BaseElementManager {
	
	public KeypadAnalogElement keypadAnalogElement;
	public MaterialCheckbox additionalKeypad;

	// Use this for initialization
	void Start () {
		title = "Klawiatura";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	public void updateElement(){

		keypadAnalogElement.aditionalKeypad = additionalKeypad.toggle.isOn;
	}
	
	public override void SetElement(BaseElement baseElement){
		// The cast accepts KeypadIPElement too, since it derives from KeypadAnalogElement; other
		// types throw.
		keypadAnalogElement = (KeypadAnalogElement)baseElement;
		additionalKeypad.toggle.isOn = keypadAnalogElement.aditionalKeypad;
	
	}


}
