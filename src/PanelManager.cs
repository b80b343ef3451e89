/*
 * Binds two sliders in centimetres to the scale of a chosen object: width drives x, height drives
 * z, and y stays 1.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class PanelManager : MonoBehaviour {
    

    public MaterialSlider widthSlider;
    public MaterialSlider heightSlider;

    /// <summary>
    /// Hides the inherited gameObject, so in this class it means the edited object, not the
    /// manager's own.
    /// </summary>
    public GameObject gameObject;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void updateProperties () {
        float width = widthSlider.slider.value / 100;
        float height = heightSlider.slider.value / 100;
        gameObject.transform.localScale = new Vector3(width, 1, height);
    }

    public void setGameObject (GameObject obj) {
        gameObject = obj;
        widthSlider.OnSliderValueChanged(obj.transform.localScale.x * 100);
        heightSlider.OnSliderValueChanged(obj.transform.localScale.z * 100);
    }
}
