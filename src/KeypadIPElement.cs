/*
 * IP keypad, which reuses the flag, JSON loading and IsCorrect of KeypadAnalogElement. It sets
 * type KEYPAD_IP and prices from the "keypad_ip" entries.
 */
using UnityEngine;

public class KeypadIPElement : KeypadAnalogElement {
	
	// Use this for initialization
	void Start () {
		elementType = KEYPAD_IP;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override int GetPrice(){
		pricing = new Pricing ();
		float f = pricing.GetProductPrice ("keypad_ip");
		if(aditionalKeypad){
			f += pricing.GetProductPriceAttributeSimple("keypad_ip","additional_keypad");
		}
		
		return (int)f;
	}

	public override JSONObject GetJSON(){
		JSONObject j = base.GetJSON ();
		// SetField replaces the key base.GetJSON already added, instead of adding it a second
		// time.
		j.SetField ("aditionalKeypad", aditionalKeypad);
		return j;
	}

	public override string GetDescription(){
		string o = string.Empty+elementName+"\n";
		o += "X="+(10*GetX())+" cm\n";
		o += "Y="+(10*GetY())+" cm\n";
		o += "Additional keypad="+aditionalKeypad+"\n";
		return o;
	}
}
