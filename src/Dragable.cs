/*
 * Lets a placed element be moved by press-and-hold in the 2D view. A press records the grab
 * offset, and Update times the hold. After 0.6 s the element becomes draggable and the delete bar
 * appears, and OnMouseDrag then moves it at its original camera depth. Trigger contact with
 * Element- or Bumper-tagged colliders clears correct and shows the wrong material on statusArray.
 * Release notifies quarolinPanelManager and hides the grid, extra fields and delete bar.
 */
using UnityEngine;

public class Dragable : MonoBehaviour {

	public QuarolinProduct quarolinPanelManager;

	/// <summary>
	/// Screen position of the object at press time; its z keeps the dragged object at the same
	/// camera depth.
	/// </summary>
	private Vector3 dist;
	/// <summary>
	/// posX and posY hold the cursor's offset from the object at press, so the object doesn't jump
	/// to sit under the cursor.
	/// </summary>
	private float posX;
	private float posY;

	public bool dragging = false;

	public bool correct = true;
	public bool correctBumper = true;

	public Material wrong;
	public Material drag;

	public Transform[] statusArray;
	public Transform[] extraFieldArray;

	public GameObject deleteBar;

	public bool oneTouch = false;
	public bool onTouch = false;
	public bool isTouch = false;

	public float touchTime = 0;

	public bool isDraggable = false;

	public GameObject grid;

	public float beforeZ;

	public Texture2D cursorTexture;
	/// <summary>
	/// Not set in this class; when true, Update treats input as a single touch.
	/// </summary>
	public bool mouseIsDown = false;


	void OnMouseEnter ()
	{
		onTouch = true;

		if(!quarolinPanelManager.view3D){
			
		}	
	}

	void OnMouseExit ()
	{
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		onTouch = false;
	}

	void OnMouseDown ()
	{
		isTouch = true;
		touchTime = 0;

		
		// isTouch and the timer above start even when this check blocks the drag.
		if (!quarolinPanelManager.view3D && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		{
			dragging = true;
			grid.SetActive(true);
			dist = Camera.main.WorldToScreenPoint(transform.position);
			posX = Input.mousePosition.x - dist.x;
			posY = Input.mousePosition.y - dist.y;
			
			beforeZ = transform.position.z;

			if(correct){
				foreach(Transform o in statusArray){
					o.GetComponent<Renderer>().enabled = true;
					o.GetComponent<Renderer>().material = drag;
				}
				foreach(Transform o in extraFieldArray){
					o.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// With several overlaps, exiting one sets correct back to true; this sets it false again on
	/// the next physics step for those still touching.
	/// </summary>
	void OnTriggerStay(Collider col){
		if(col.gameObject.tag == "Element" || col.gameObject.tag == "Bumper"){
			correct = false;
			
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = true;
				o.GetComponent<Renderer>().material = wrong;
			}
			
			
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Element" || other.gameObject.tag == "Bumper"){
			correct = false;
			
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = true;
				o.GetComponent<Renderer>().material = wrong;
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Element" || other.gameObject.tag == "Bumper"){
			correct = true;
			
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = false;
				o.GetComponent<Renderer>().material = drag;
			}
		}
	}
	
	void OnMouseUp()
	{
		isTouch = false;
		isDraggable = false;
		touchTime = 0;

		quarolinPanelManager.ReleasedElement();

		dragging = false;


		if(grid != null){
			grid.SetActive(false);
		}

		// When overlapping, the markers stay visible after release, so a misplaced element stays
		// flagged.
		if(correct){
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = false;
			}
		}

		foreach(Transform o in extraFieldArray){
			o.gameObject.SetActive(false);
		}

		deleteBar.SetActive(false);
	}
	
	void OnMouseDrag()
	{
		// Moves only after the hold made isDraggable true and while a single touch or mouseIsDown
		// holds.
		if (!quarolinPanelManager.view3D && isDraggable && oneTouch && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		{
			// Subtracting the press offset keeps the grab point, and dist.z keeps the depth, so
			// motion stays in one plane.
			Vector3 mousePosition = new Vector3(Input.mousePosition.x-posX, Input.mousePosition.y-posY, dist.z);
			Vector3 worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
			transform.position = worldPosition;
			
		}
	}

	/// <summary>
	/// Markers hide only when both correct and correctBumper hold; either one false shows the wrong
	/// material.
	/// </summary>
	public void CheckCorrect(){
		if(correct && correctBumper){
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = false;
			}
		}else{
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = true;
				o.GetComponent<Renderer>().material = wrong;
			}
		}

	}

	void Update(){
		

		if (isTouch && oneTouch && onTouch && !quarolinPanelManager.view3D)
		{
			touchTime += Time.deltaTime;
			// At 60 fps this takes about 37 frames of holding; until then isDraggable is reset
			// every frame.
			if(touchTime > 0.6f){
				isDraggable = true;
				if(!deleteBar.activeInHierarchy){
					deleteBar.SetActive(true);
				}
			}else{
				isDraggable = false;
			}
		}
		if (Input.touchCount == 1 || mouseIsDown) {
			oneTouch = true;
		}else{
			oneTouch  = false;
		}

		// While a correct element is dragged, the markers are forced on with the drag material
		// every frame.
		if (dragging && correct) {
			foreach(Transform o in statusArray){
				o.GetComponent<Renderer>().enabled = true;
				o.GetComponent<Renderer>().material = drag;
			}
		}


	}


	public void Start(){
		Cursor.lockState = CursorLockMode.Confined;
	}
}
