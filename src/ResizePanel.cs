/*
 * A component with no state and empty Start and Update callbacks.
 */
using MaterialUI;
using UnityEngine;

public class ResizePanel : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
