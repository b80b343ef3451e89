using UnityEngine;

public class InformationsManager : MonoBehaviour {

	public GameObject[] informations;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// i indexes informations. All are hidden first, so only one shows.
	/// </summary>
	public void ShowInfo(int i){
		gameObject.SetActive (true);
		HideAllInformations ();
		informations[i].SetActive (true);
	}

	void HideAllInformations(){
		foreach (GameObject o in informations) {
			o.SetActive(false);
		}
	}

	public void CloseInformations(){
		HideAllInformations ();
		gameObject.SetActive (false);
	}

}
