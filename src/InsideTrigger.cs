using UnityEngine;

public class InsideTrigger : MonoBehaviour {

	public Material wrong;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reacts to Bumper only. Exit hides the renderer but leaves the wrong material in place.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.tag == "Bumper") {
			print ("Bumper");
			GetComponent<Renderer>().enabled = true;
			GetComponent<Renderer>().material = wrong;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Bumper") {
			print("ExitBumper");
			GetComponent<Renderer>().enabled = false;
	
		}
	}
}
