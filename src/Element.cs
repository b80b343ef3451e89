using UnityEngine;

/// <summary>
/// Carries a correct flag for a placed part. The status check is called every frame.
/// </summary>
public class Element : MonoBehaviour {

	public bool correct = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		checkCorrectStatus ();

	}

	void checkCorrectStatus(){
		
	}
}
