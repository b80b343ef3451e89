/*
 * Abstract base for placeable elements. It holds type codes, keeps position fields mirrored into
 * the transform, and saves and loads type and position as JSON that subclasses extend. Subclasses
 * must supply IsCorrect and GetDescription, and may override price, name and JSON handling.
 */
using UnityEngine;

public abstract class BaseElement : MonoBehaviour {

    public float x;
    public float y;
    public float z;
    public int elementType;
    public string elementName = "base element";
    public Dragable dragable;
    public Pricing pricing;

    /// <summary>
    /// Element type codes, written as "elementType" in GetJSON; NUMBER_TEXT starts a separate range
    /// at 101.
    /// </summary>
    public static int PANEL = 0;
    public static int MAILBOX = 1;
    public static int TEXT = 2;
    public static int INTERCOM_ANALOG = 3;
    public static int VIDEO_INTERCOM_ANALOG = 4;
    public static int KEYPAD_ANALOG = 5;
    public static int VIDEO_INTERCOM_IP = 6;
    public static  int KEYPAD_IP = 7;

    public static int NUMBER_TEXT = 101;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Caches the Dragable component once it exists, so subclasses can read dragable without
        // fetching it each time.
        if (dragable == null) {
            dragable = GetComponent<Dragable>();
        }
		
	}


    public void SetX(float x) {
        this.x = x;
        // Setting either coordinate rewrites the whole local position from both cached fields and
        // forces z to 0; the z field is not used for placement.
        this.transform.localPosition = new Vector3(x, y, 0);
    }

    public void SetY(float y)
    {
        this.y = y;
        this.transform.localPosition = new Vector3(x, y, 0);

    }

    public void SetZ(float z)
    {
        this.z = z;
    }

    public float GetX() {
        // Reads come from the transform, not from the x and y fields, so moves made directly on
        // the transform are what GetJSON saves.
        return transform.localPosition.x;
    }

    public float GetY()
    {
        return transform.localPosition.y;
    }

    public virtual int GetPrice() {
        return 1;
    }

    public virtual string GetElementName()
    {
        return Utility.GetLoc(elementName);
    }

    public abstract bool IsCorrect();
    public abstract string GetDescription();
    public virtual JSONObject GetJSON() {
        JSONObject json = new JSONObject();
        json.AddField("elementType", elementType);
        json.AddField("x", GetX());
        json.AddField("y", GetY());
        return json;
    }

    public virtual void LoadFromJSON(JSONObject json)
    {
        // Each coordinate loads in its own try block, so a missing or unreadable field leaves that
        // coordinate unchanged while the other still loads.
        try
        {
            this.SetX(json["x"].f);
        }
        catch
        {

        }
        try
        {
            this.SetY(json["y"].f);
        }
        catch
        {

        }
    }
}
