/*
 * Fetches pricing data once at start and stores the body under the pricing key in PlayerPrefs. It
 * uses defaultPricing instead when the request fails or the body reads unknown error in any letter
 * case.
 */
using System.Collections;
using UnityEngine;

public class PricingDownloader : MonoBehaviour {

    public string defaultPricing;
    public string url = "http://shop.example/panel/products/get.json";

    // Use this for initialization
    IEnumerator Start() {
        WWW www = new WWW(url);
        yield return www;

        // check for errors
        if ((www.error == null || www.error == string.Empty) && www.text.ToLower() != "unknown error.") {
            Debug.Log("JSON=" + www.text);
            PlayerPrefs.SetString("pricing", www.text);
        } else {
            Debug.Log("ERROR: " + www.error);
            PlayerPrefs.SetString("pricing", defaultPricing);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
