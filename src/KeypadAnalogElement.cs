/*
 * Analog keypad with an optional additional keypad. Its price is the "keypad_analog" base plus the
 * "additional_keypad" attribute when the flag is set, truncated to int. The flag is stored as
 * "aditionalKeypad" in JSON, and IsCorrect reports the Dragable's overlap state.
 */
using UnityEngine;

public class KeypadAnalogElement : BaseElement {

	public bool aditionalKeypad = false;
	
	// Use this for initialization
	void Start () {
		elementType = KEYPAD_ANALOG;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override int GetPrice(){
		pricing = new Pricing ();

		float f = pricing.GetProductPrice ("keypad_analog");
		
		if(aditionalKeypad){
			f += pricing.GetProductPriceAttributeSimple("keypad_analog","additional_keypad");
		}
		
		// The cast truncates, so 1234.9 gives 1234.
		return (int)f;
	}

	public override JSONObject GetJSON(){
		JSONObject j = base.GetJSON ();
		j.AddField ("aditionalKeypad", aditionalKeypad);
		return j;
	}

	public override void LoadFromJSON(JSONObject json){
		base.LoadFromJSON (json);

		try{
			// A missing field leaves the flag unchanged, since the exception is swallowed.
			aditionalKeypad = json["aditionalKeypad"].b;

		}catch{
		}
	}

	public override bool IsCorrect(){
		// The Dragable is fetched lazily on first use.
		if (dragable == null) {
			dragable = GetComponent<Dragable>();
		}
		return dragable.correct;
	}

	public override string GetDescription(){
		string o = string.Empty+elementName+"\n";
		o += "X="+(10*GetX())+" cm\n";
		o += "Y="+(10*GetY())+" cm\n";
		o += "Additional keypad="+aditionalKeypad+"\n";
		return o;
	}
}
