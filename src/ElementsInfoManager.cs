/*
 * Shows one info panel from elements by index and plays the open/close tween. Close plays the
 * tween again and, once it ends, hides every panel and this object. Show hides no other panel, so
 * only HideObject clears the previous one.
 */
using UnityEngine;

public class ElementsInfoManager : MonoBehaviour {

	public GameObject[] elements;
	public EasyTween animation;

	public void Show(int elementId){
		gameObject.SetActive (true);
		animation.OpenCloseObjectAnimation ();
		elements [elementId].SetActive (true);
	}

	public void Close(){
		animation.OpenCloseObjectAnimation ();
		// Hiding waits for the tween's duration so the closing animation stays visible.
		Invoke ("HideObject", animation.GetAnimationDuration ());
	}

	public void HideObject(){
		HideAllElements ();
		gameObject.SetActive (false);

	}

	public void HideAllElements(){
		foreach (GameObject e in elements) {
			e.SetActive(false);		
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
