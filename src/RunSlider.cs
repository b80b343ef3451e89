/*
 * A slide-to-continue control. While not held, the slider drifts back at one unit per second down
 * to a floor of 0.088. Pushing it past 0.9 advances the screen view once, hides the listed objects
 * and shows toActive.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RunSlider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	private Slider slider;
	public bool fired;

	private bool isClicked;

	public Image image;
	public Text text;

	public bool isActive = true;

	public ScreenView screenView;

	public GameObject[] toHides;
	public GameObject toActive;


	public void OnPointerDown (PointerEventData eventData) {
		isClicked = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		isClicked = false;
	}

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isClicked && slider.value > 0.088f) {
			slider.value -= 1f * Time.deltaTime;
		}

		if (slider.value < 0.088f) {
			slider.value = 0.088f;
		}
		if (slider.value > 0.9f) {
			if (!fired && isActive) {
				screenView.NextScreen(false);
				fired = true;
				foreach (GameObject toHide in toHides) {
					toHide.SetActive(false);
				}
				toActive.SetActive(true);
			}
		} else {
			// Dropping back to 0.9 or below rearms the trigger, so another push past 0.9 fires
			// again.
			fired = false;
		}
	}

	public void UpdateProgress(float progress) {
		if (progress > 0.9f) {
			Color color = image.color;
			color.a = 100;
			image.color = color;
			return;
		}
		// Between 0.088 and 0.9, the image and text alpha track the progress; above 0.9, only the
		// image alpha changes.
		if (progress > 0.088f) {
			Color color = image.color;
			color.a = progress;
			image.color = color;

			color = text.color;
			color.a = progress;
			text.color = color;
		} else {
			Color color = image.color;
			color.a = 0;
			image.color = color;

			color = text.color;
			color.a = 0;
			text.color = color;
		}
	}
}
