/*
 * On start, picks a display currency from the system language when none is saved (PLN for Polish,
 * EUR otherwise). It then posts to the server for the euro rate and stores it under "EUR" in
 * PlayerPrefs, or stores defaultEurCurrency if the request fails. The static helpers read those
 * same keys, falling back to EUR and a rate of 4 when they are missing.
 */
using UnityEngine;
using System.Collections;

public class CurrencyDownloader : MonoBehaviour {

	public float defaultEurCurrency;

	void Update () {
	
	}

	private IEnumerator Start(){
		
		if (!PlayerPrefs.HasKey("CURRENCY")) {
			if (Application.systemLanguage == SystemLanguage.Polish) {
				PlayerPrefs.SetString("CURRENCY","PLN");
			}else{
				PlayerPrefs.SetString("CURRENCY","EUR");
			}
		}

		// A saved rate replaces the inspector value, so a failed download writes back the last
		// known rate instead of the serialized one.
		if (PlayerPrefs.HasKey("EUR")) {
			defaultEurCurrency = PlayerPrefs.GetFloat("EUR", 4f);
		}
		
		string url = ServerAPI.SERVER_URL + "api/getCurrency.json";
		print("CurrencyDownloader url= "+url);

		WWWForm form 	= new WWWForm();
		form.AddField("code","eur");
	
		
		WWW www 		= new WWW(url,form);
		
		yield return www;
		
		// A null error counts as success. An empty error counts as success only when the body
		// isn't "unknown error." in any letter case.
		if (www.error == null || (www.error == string.Empty && www.text.ToLower() != "unknown error.")) {
			Debug.Log("JSON="+www.text);
			JSONObject json = new JSONObject(www.text);
			
			// Expects {"response":{"value":n}}, read as a float.
			float eur = json["response"]["value"].f;

			print("EUR 111111 mid= "+eur);
			PlayerPrefs.SetFloat("EUR",eur);
		}else{
			Debug.Log("ERROR: "+www.error);
			PlayerPrefs.SetFloat("EUR",defaultEurCurrency);
		}
	}

	/// <summary>
	/// Returns the suffix for prices, with a leading space. Any code other than PLN, including an
	/// unknown one, gets " €".
	/// </summary>
	public static string GetCurrencyName(){
		string s = " €";

		if (PlayerPrefs.GetString("CURRENCY","EUR") == "EUR") {
			s = " €";
		}else if (PlayerPrefs.GetString("CURRENCY","EUR") == "PLN") {
			s = " zł";
		}

		return s;
	}

	public static float GetCalculatePrice(float price){
		float f = price;
		
		// Prices are kept in złoty. Euro divides by the stored rate (400 at rate 4 gives 100), or by 4
		// while no rate is stored yet, and PLN returns the price unchanged.
		if (PlayerPrefs.GetString("CURRENCY","EUR") == "EUR") {
			float euro = PlayerPrefs.GetFloat("EUR", 4f);
			f = f/euro;
		}else if (PlayerPrefs.GetString("CURRENCY","EUR") == "PLN") {
			
		}

		return f;
	}
}
