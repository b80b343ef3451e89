/*
 * Analog intercom element with a unifon count. Its price is the base product price plus the count
 * times the "unifon_price" attribute, truncated to int. The count is saved and loaded under
 * "intercoms" beside the base fields.
 */
using UnityEngine;

public class IntercomAnalogElement : BaseElement {

	public int intercoms = 1;



	// Use this for initialization
	void Start () {
		elementType = INTERCOM_ANALOG;
	}
	
	// Update is called once per frame
	void Update () {
		// Prints the description every frame.
		print (GetDescription());
	}

	public override int GetPrice(){
		pricing = new Pricing ();
		// With a base of 500 and unifon_price 120, two unifons give 740.
		return (int)(pricing.GetProductPrice("intercom_analog")+intercoms*pricing.GetProductPriceAttributeSimple("intercom_analog","unifon_price"));
	}

	public override JSONObject GetJSON(){
		JSONObject j = base.GetJSON ();
		j.AddField ("intercoms", intercoms);
		return j;
	}


	public override void LoadFromJSON(JSONObject json){
		base.LoadFromJSON (json);

		try{
			// If the field is missing or unreadable, the exception is swallowed and the current
			// count is kept.
			intercoms = (int)json["intercoms"].i;
		}catch{
		}
	}

	public override bool IsCorrect(){
		if (dragable == null) {
			dragable = GetComponent<Dragable>();
		}
		return dragable.correct;
	}

	public override string GetDescription(){
		string o = string.Empty+elementName+"\n";
		// Coordinates are scaled by 10, so GetX of 1.5 prints 15 cm.
		o += "X="+(10*GetX())+" cm\n";
		o += "Y="+(10*GetY())+" cm\n";
		o += "Unifons="+intercoms+"\n";
		return o;
	}

}
