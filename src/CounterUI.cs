/*
 * A numeric counter used in place of a dropdown: setting value updates the label, and Up and Down
 * step it within 0 to 8.
 */
using UnityEngine;

public class CounterUI : QuarolinDropdown {
    public UnityEngine.UI.Text text;

    public int _value;

    public override int value
    {
        set
        {
            print("QUAROLIN DROPDOWN SET value=" + value);
            _value = value;
            text.text = "" + _value;
        }

        get
        {
            return _value;
        }
    }	// current selection

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// A counter has no option list, so these overrides do nothing.
    /// </summary>
    public override void Clear() { }

    public override void Add(object value) { }

    public void Up() {
        // Both bounds are inclusive: Up stops at 8 and Down stops at 0.
        if (value < 8) {
            value++;
        }
    }

    public void Down() {
        if (value >0)
        {
            value--;
        }
    }
}
