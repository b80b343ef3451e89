/*
 * Stretches its own object along x to a given width, leaving the y and z scale unchanged.
 */
using MaterialUI;
using UnityEngine;

public class Resize : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setWidth (float width){
         transform.localScale = new Vector3(width,transform.localScale.y, transform.localScale.z);
    }
}
