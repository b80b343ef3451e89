/*
 * An intercom element whose only setting is its number of displays. That number affects the price
 * and is saved to and loaded from JSON. Placement correctness comes from its Dragable component.
 */
using UnityEngine;

public class VideoIntercomAnalogElement : BaseElement
{
    /// <summary>
    /// Defaults to 1, and keeps its value when the saved JSON has no readable displays entry.
    /// </summary>
    public int displays = 1;

    // Start is called before the first frame update
    void Start()
    {
        this.elementType = BaseElement.VIDEO_INTERCOM_ANALOG;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override int GetPrice() {
        pricing = new Pricing();
        // Base product price plus a per-display price, truncated to int; example: base 500,
        // display price 150 and 2 displays give 800.
        return (int)(pricing.GetProductPrice("video_intercom_analog") + this.displays * pricing.GetProductPriceAttributeSimple("video_intercom_analog", "display_price"));
    }

    public override JSONObject GetJSON() {
        JSONObject ret = base.GetJSON();
        ret.AddField("displays", this.displays);
        return ret;
    }

    public override void LoadFromJSON(JSONObject json) {
        base.LoadFromJSON(json);
        try {
            // An exception from a missing or unreadable key is swallowed, leaving displays
            // unchanged.
            this.displays = (int)json["displays"].i;

        } catch {
        }
    }

    public override bool IsCorrect() {
        if (dragable == null) {
            dragable = this.GetComponent<Dragable>();
        }
        return dragable.correct;
    }

    public override string GetDescription() {
        string description = string.Empty;
        description += this.elementName + "\n";
        description += "X=" + (this.GetX() * 10) + " cm" + "\n";
        description += "Y=" + (this.GetY() * 10) + " cm" + "\n";
        description += "Displays=" + displays + "\n";
        return description;
    }
}
