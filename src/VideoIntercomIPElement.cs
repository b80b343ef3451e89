/*
 * The IP variant reuses the analog element's displays field, JSON loading and correctness check.
 * It changes only the element type, the pricing product key and the description label.
 */
using UnityEngine;

public class VideoIntercomIPElement : VideoIntercomAnalogElement
{
    // Start is called before the first frame update
    void Start()
    {
        this.elementType = BaseElement.VIDEO_INTERCOM_IP;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override int GetPrice() {
        pricing = new Pricing();
        // Same formula as the analog element, but with the IP product's base and per-display
        // prices.
        return (int)(pricing.GetProductPrice("video_intercom_ip") + this.displays * pricing.GetProductPriceAttributeSimple("video_intercom_ip", "display_price"));
    }

    public override JSONObject GetJSON() {
        JSONObject ret = base.GetJSON();
        // base.GetJSON has already added displays, so this sets that key again instead of adding a
        // second one.
        ret.SetField("displays", this.displays);
        return ret;
    }

    public override string GetDescription() {
        string description = string.Empty;
        description += this.elementName + "\n";
        description += "X=" + (this.GetX() * 10) + " cm" + "\n";
        description += "Y=" + (this.GetY() * 10) + " cm" + "\n";
        description += "Unifons=" + this.displays + "\n";
        return description;
    }
}
