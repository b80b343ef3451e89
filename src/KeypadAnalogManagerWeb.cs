/*
 * Web keypad panel using a plain Unity Toggle. SetElement copies the flag into it and
 * updateElement copies it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeypadAnalogManagerWeb : BaseElementManager
{
	
	public KeypadAnalogElement keypadAnalogElement;
	public Toggle additionalKeypad;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void updateElement(){
		
		keypadAnalogElement.aditionalKeypad = additionalKeypad.isOn;
	}
	
	public override void SetElement(BaseElement baseElement){
		// Any other element type makes this cast throw.
		keypadAnalogElement = (KeypadAnalogElement)baseElement;
		additionalKeypad.isOn = keypadAnalogElement.aditionalKeypad;
	}


}
