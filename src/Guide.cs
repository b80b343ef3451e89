/*
 * Paged tutorial overlay driven by the mobile TabView, with the web one hidden. Next and Back step
 * one page. Refresh runs every frame to update the counter and to hide Next on the last page and
 * Back on the first. A saved "guide_dont_show" of 1 deactivates the guide at start.
 */
using UnityEngine;
using MaterialUI;
using UnityEngine.UI;

public class Guide : MonoBehaviour {

	private TabView tabView;
	public TabView webTabView;
	public TabView mobileTabView;
	public GameObject nextButton;
	public GameObject backButton;
	public Text counterText;

	void Update(){
		Refresh ();
	}

	void Start () {
		webTabView.gameObject.SetActive (false);
		mobileTabView.gameObject.SetActive (false);
		mobileTabView.gameObject.SetActive (true);
		tabView = mobileTabView;

		int dontShow = PlayerPrefs.GetInt ("guide_dont_show", 0);

		if (dontShow == 1) {
			this.gameObject.SetActive(false);
		}

		Refresh ();

	}


	public void Next(){
		// There is no range check here; the buttons Refresh hides at either end are what stop
		// paging past them.
		tabView.SetPage (tabView.currentPage+1);
	}

	public void Back(){
		tabView.SetPage (tabView.currentPage-1);
	}

	void Refresh(){
		
		// Page index 2 of 5 pages shows "3/5".
		counterText.text = string.Empty+(tabView.currentPage+1)+"/"+tabView.pages.Length;
		
		if ((tabView.currentPage+1) == tabView.pages.Length) {
			nextButton.SetActive(false);
		}else{
			nextButton.SetActive(true);
		}
		if (tabView.currentPage == 0) {
			backButton.SetActive(false);
		}else{
			backButton.SetActive(true);
		}
		
	}

	public void DontShowMore(bool value){
		if (value == true) {
			PlayerPrefs.SetInt("guide_dont_show",1);
		}else{
			PlayerPrefs.SetInt("guide_dont_show",0);
		}
	}
}
