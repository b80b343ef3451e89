using UnityEngine;
using MaterialUI;
using UnityEngine.UI;

/// <summary>
/// Binds the displays dropdown to an analog or IP video intercom element.
/// </summary>
public class VideoIntercomAnalogManager : BaseElementManager
{
    public VideoIntercomAnalogElement videoIntercomAnalog;
    public MaterialDropdown displays;

    // Start is called before the first frame update
    void Start()
    {
        this.title = "Wideodomofon analogowy";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateElement() {
        // The dropdown index is used directly as the display count, so the option order must match
        // the counts 0, 1, 2 and so on.
        this.videoIntercomAnalog.displays = this.displays.currentlySelected;
    }

    public override void SetElement(BaseElement baseElement) {
        this.videoIntercomAnalog = (VideoIntercomAnalogElement)baseElement;
        displays.currentlySelected = this.videoIntercomAnalog.displays;
    }
}
