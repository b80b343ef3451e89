/*
 * Manages a panel product made of one fixed panelElement and a list of mounted elements such as
 * intercoms, keypads, a mailbox and texts. AddElement enforces per-type caps and clears
 * buttonsRefreshed, which LateUpdate uses to rebuild the add buttons' enabled state once per
 * change. Deletion happens on release over the delete bar, selection falls back to the panel, and
 * prices are summed after a 0.1 s delay and shown in the downloaded currency. The panel is kept
 * outside elements, so listing, pricing, describing and saving each add it explicitly. The class
 * also switches between main and side cameras and picks a shipping class from the panel size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuarolinPanelManager : QuarolinProduct,ICanDragCamera {

	public BaseElementsManager elementsManager;
    public InformationsManager informationsManager;

	public Camera mainCamera;
	public Camera sideCamera;

	public GameObject grid;





	public GameObject videoIntercomAnalogPrefab;
	public GameObject keypadAnalogPrefab;
    public GameObject mailboxPrefab;
	public GameObject intercomAnalogPrefab;
	public GameObject textPrefab;
	public GameObject videoIntercomIPPrefab;
	public GameObject keypadIPPrefab;

	/// <summary>
	/// Never in elements, so ExistsElement and CanDragCamera never see it.
	/// </summary>
	public BaseElement panelElement;

    public GameObject box;
	public GameObject deleteBar;

	public Text priceText;

	public Button mailboxButton;
	public Button numberButton;
	public Button intercomButton;
	public Button videoIntercomAnalogButton;
	public Button keypadAnalogButton;
	public Button videoIntercomIPButton;

	public GameObject holder;




	public ArrayList elements = new ArrayList ();
	public BaseElement selectedElement1;
	public float totalPrice=0f;


	/// <summary>
	/// Cleared by every AddElement call, even one that creates nothing; LateUpdate then refreshes
	/// the buttons once and sets it again.
	/// </summary>
	public bool buttonsRefreshed=false;


	/// <summary>
	/// Holds the side camera's former joint body while the side camera is active.
	/// </summary>
	public Rigidbody backupHolder;


	public GameObject descriptionPanel;
	public Text descriptionText;




	// Use this for initialization
	void Start () {
    }

	/// <summary>
	/// Returns a new list with the panel first, so callers can change it without touching elements.
	/// </summary>
	public override ArrayList GetElements(){
		ArrayList list = new ArrayList ();
		list.Add (panelElement);

		foreach (BaseElement e in elements) {
			list.Add (e);
		}

		return list;
	}

    /// <summary>
    /// All buttons are enabled first and then disabled by count. The analog intercom, analog video
    /// intercom and IP video intercom block one another, so only one intercom variant can be placed.
    /// Text is limited to 5.
    /// </summary>
    public void RefreshButtonsState()
    {

        mailboxButton.interactable = true;
        numberButton.interactable = true;
        intercomButton.interactable = true;
        videoIntercomAnalogButton.interactable = true;
        keypadAnalogButton.interactable = true;
        videoIntercomIPButton.interactable = true;


        // Every check after the reset only switches buttons off, so the order of the checks does
        // not change the result.
        if (ExistsElement(BaseElement.MAILBOX) >= 1)
        {
            mailboxButton.interactable = false;
        }

        // Text caps at 5: with 4 texts the button stays on, and with 5 it turns off.
        if (ExistsElement(BaseElement.TEXT) >= 5)
        {
            numberButton.interactable = false;
        }

        if (ExistsElement(BaseElement.INTERCOM_ANALOG) >= 1)
        {
            intercomButton.interactable = false;

            videoIntercomAnalogButton.interactable = false;

            videoIntercomIPButton.interactable = false;
        }

        if (ExistsElement(BaseElement.VIDEO_INTERCOM_ANALOG) >= 1)
        {
            videoIntercomAnalogButton.interactable = false;

            intercomButton.interactable = false;

            videoIntercomIPButton.interactable = false;
        }

        if (ExistsElement(BaseElement.KEYPAD_ANALOG) >= 1)
        {
            keypadAnalogButton.interactable = false;
        }

        if (ExistsElement(BaseElement.VIDEO_INTERCOM_IP) >= 1)
        {
            videoIntercomIPButton.interactable = false;

            intercomButton.interactable = false;

            videoIntercomAnalogButton.interactable = false;
        }

        if (ExistsElement(BaseElement.KEYPAD_IP) >= 1)
        {
        }

    }




    public void SetSelectedElement(BaseElement obj){
		selectedElement1=obj;
		elementsManager.SelectedElement (obj);
		if (obj.elementType == BaseElement.PANEL) {
        }
	}



	public void OnEnable(){
		UpdatePrice ();
	}

	/// <summary>
	/// Only mounted elements are checked, and each is assumed to have a Dragable; the camera may
	/// move only when none is being dragged.
	/// </summary>
	public bool CanDragCamera(){
		foreach (BaseElement e in elements) {
			Dragable drag = e.gameObject.GetComponent<Dragable>();

			if (drag.dragging) {
				return false;
			}
		}

		return true;
	}



	/// <summary>
	/// UpdatePrice only schedules the sum, so the total appears about 0.1 s later.
	/// </summary>
	public void AddElementGUI(int elementType){
		AddElement (elementType);
		UpdatePrice ();
	}

    /// <summary>
    /// Caps count only the requested type: TEXT allows 5 and every other type 1. Exclusion between
    /// intercom variants is enforced only on the buttons, not here. Unknown types create nothing
    /// and return null.
    /// </summary>
    public BaseElement AddElement(int elementType)
    {

        GameObject obj = null;

		if (elementType == BaseElement.VIDEO_INTERCOM_ANALOG) {
			if (ExistsElement (elementType) < 1) {
				obj = Instantiate (videoIntercomAnalogPrefab, holder.transform.position, Quaternion.identity);
			}
        } else if (elementType == BaseElement.KEYPAD_ANALOG)
        {
            if (ExistsElement(elementType) < 1)
            {
                obj = Instantiate(keypadAnalogPrefab, holder.transform.position, Quaternion.identity);
            }
        }else if (elementType == BaseElement.MAILBOX)
        {
            if (ExistsElement(elementType) < 1)
            {
                obj = Instantiate(mailboxPrefab, holder.transform.position, Quaternion.identity);
            }
        }
        else if (elementType == BaseElement.INTERCOM_ANALOG)
        {
            if (ExistsElement(elementType) < 1)
            {
                obj = Instantiate(intercomAnalogPrefab, holder.transform.position, Quaternion.identity);
            }
        }else if (elementType == BaseElement.TEXT)
        {
            if (ExistsElement(elementType) < 5)
            {
                obj = Instantiate(textPrefab, holder.transform.position, Quaternion.identity);
            }
        }else if (elementType == BaseElement.VIDEO_INTERCOM_IP)
        {
            if (ExistsElement(elementType) < 1)
            {
                obj = Instantiate(videoIntercomIPPrefab, holder.transform.position, Quaternion.identity);
            }
        }else if (elementType == BaseElement.KEYPAD_IP)
        {
            if (ExistsElement(elementType) < 1)
            {
                obj = Instantiate(keypadIPPrefab, holder.transform.position, Quaternion.identity);
            }
        }

		buttonsRefreshed = false;

        if (obj != null)
        {
            // The new element is given the grid, delete bar and this manager through its
            // SelectableElement and Dragable components.
            obj.GetComponent<SelectableElement>().quarolinPanelManager = this;
			obj.GetComponent<Dragable> ().grid = grid;
			obj.GetComponent<Dragable> ().deleteBar = deleteBar;
			obj.GetComponent<Dragable> ().quarolinPanelManager = this;
            // Setting Transform.parent keeps the world position, so the element stays where it was
            // spawned at the holder.
            obj.transform.parent = holder.transform;
            // Unlike the number manager, the new element is not selected and no price update is
            // scheduled here; AddElementGUI and LoadFromJSON do that.
            elements.Add(obj.GetComponent<BaseElement>());
            return obj.GetComponent<BaseElement>();
      }
        return null;

    }

    private void LoadEmptyDelay()
    {
        SetSelectedElement(panelElement);
        UpdatePrice();
    }

    public override void LoadEmpty() {

        print("LOAD EMPTY");
        // Selection and price are deferred by 0.5 s rather than done now.
        Invoke("LoadEmptyDelay",0.5f);
        
    }


    public int ExistsElement(int elementType){
		int el = 0;

		foreach (BaseElement element in elements) {
            try
            {
                if (element.elementType == elementType)
                {
                    el++;
                }
            }catch(Exception e){                

            }
		}

		return el;
	}

	/// <summary>
	/// Reads the "Panel" and "Elements" keys written by GetJSON. The panel loads in place, and each
	/// element entry is re-created by its elementType and then loads its own fields.
	/// </summary>
	public override void LoadFromJSON(JSONObject json){

        print("JSON======"+json.ToString());

        JSONObject panel = json["Panel"];
		panelElement.LoadFromJSON (panel);


		JSONObject elementsArray = json["Elements"];
        if(elementsArray==null){
           print("Here 55 ");
        }
        print("Elements json="+elementsArray.ToString());
		for (int i = 0; i < elementsArray.Count; i++)
		{
            print("Here 65");
            JSONObject elementJSON = elementsArray[i];
            print("Element json="+elementJSON.ToString());
            print("Element type="+elementJSON["elementType"].i);
            BaseElement obj = AddElement((int)elementJSON["elementType"].i);
            obj.LoadFromJSON (elementJSON);
		}
		
        // After loading, the panel is selected even though elements were added.
        SetSelectedElement(panelElement);
        UpdatePrice();
		

	}



   

    public void removeSelectedElement()
    {


        // Removing an IP video intercom also removes the first IP keypad found.
        if(selectedElement1.elementType == BaseElement.VIDEO_INTERCOM_IP){
            foreach(BaseElement element in elements){

                if(element.elementType == BaseElement.KEYPAD_IP){
                    
				elements.Remove (element);
				Destroy (element.gameObject);
                    // Leaving the foreach right after Remove matters, because continuing an
                    // ArrayList enumeration after the list changes throws
                    // InvalidOperationException.
                    break;

                }

            }
        }

		
		elements.Remove (selectedElement1);
		Destroy (selectedElement1.gameObject);
        
 
        // Reselects the panel so selection does not point at the destroyed object;
        // RefreshButtonsState then re-enables the freed buttons at once.
        SetSelectedElement(panelElement);
       
        RefreshButtonsState();
        UpdatePrice();
    }

    public void ShowInfoSelectedElement()
    {
        // selectedElement1 may be the panel itself, since selection falls back to it.
        informationsManager.ShowInfo(selectedElement1.elementType);

    }



    void Awake()
    {
    }





    public void UpdatePrice()
    {
        Invoke("DelayUpdatePrice", 0.1f);
    }

    private void DelayUpdatePrice()
    {
        totalPrice = 0f;

        foreach (BaseElement e in elements)
        {
            totalPrice += e.GetPrice();
        }

        // The panel's price is added to the mounted elements' sum. The sum is then converted and
        // shown with two decimals followed by the currency name, so a converted 1234.5 shows as
        // 1234.50.
        totalPrice += panelElement.GetPrice();
        priceText.text =  string.Empty + CurrencyDownloader.GetCalculatePrice(totalPrice).ToString("F2") + CurrencyDownloader.GetCurrencyName();
       
    }




    // Update is called once per frame
    void Update () {

	}

    /// <summary>
    /// Runs after every Update, so several AddElement calls in one frame cause a single refresh.
    /// </summary>
    private void LateUpdate()
    {
        if (!buttonsRefreshed)
        {
            RefreshButtonsState();
            buttonsRefreshed = true;
        }
    }


    public void SetActiveMainCamera(){
		// Reconnects the side camera's joint to the body saved by SetActiveSideCamera before
		// switching back.
		sideCamera.GetComponent<FixedJoint> ().connectedBody = backupHolder;
		mainCamera.enabled = true;
		sideCamera.enabled = false;
	}

	/// <summary>
	/// The side camera's joint body is saved before it is detached, so SetActiveMainCamera can
	/// reattach it. A second call in a row keeps the body saved by the first.
	/// </summary>
	public void SetActiveSideCamera(){
		if (sideCamera.GetComponent<FixedJoint> ().connectedBody != null) {
			backupHolder = sideCamera.GetComponent<FixedJoint> ().connectedBody;
		}
		sideCamera.GetComponent<FixedJoint> ().connectedBody=null;
		mainCamera.enabled = false;
		sideCamera.enabled = true;
	}



	public override void ReleasedElement(){
		// The selection is deleted only if the pointer was released over the delete bar, and
		// isOver is then cleared so the next release needs the bar to set it again.
		if (deleteBar.GetComponent<DeleteBar> ().isOver) {
			removeSelectedElement ();
			deleteBar.GetComponent<DeleteBar> ().isOver = false;
		}
	}






    /// <summary>
    /// Returns the unconverted sum from the last DelayUpdatePrice, not the currency-converted
    /// figure shown in priceText.
    /// </summary>
    public override float GetTotalPrice()
    {
        return totalPrice;
    }

    public override string GetJSON()
    {
        JSONObject json = new JSONObject();
         
        json.AddField("Panel",panelElement.GetJSON());
        JSONObject elementsArray = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < elements.Count; i++)
        {
			elementsArray.Add (((BaseElement)elements [i]).GetJSON());
        }

        json.AddField("Elements", elementsArray);

        return json.ToString();
    }


    public override string GetProductType()
    {
        return "panel";
    }

    public override string GetAllDescriptions()
    {
        string text = string.Empty;

        text += panelElement.GetDescription()+"\n";

        foreach (BaseElement e in elements)
        {
            text += e.GetDescription()+"\n";
        }


        return text;
    }



    public void DisplayDescription(){
        string text=GetAllDescriptions();
        // Both description targets are optional; the text is built even if neither is assigned.
        if(descriptionPanel!=null){
            descriptionPanel.SetActive(true);
        }

        if(descriptionText!=null){
            descriptionText.text = text;
        }

    }


    public override int GetShippingClass()
    {
        // The longer side becomes width before both are multiplied by 100 and compared against the
        // class limits. Example: 0.5 wide by 1.1 high becomes 110 by 50, which fails class 1 (110
        // > 92) and lands in class 2. Any height over 80 after the swap gives class 5.
        float width = (panelElement as PanelElement).width;
        float height = (panelElement as PanelElement).height;

        if ((panelElement as PanelElement).height > (panelElement as PanelElement).width)
        {
            width = (panelElement as PanelElement).height;
            height = (panelElement as PanelElement).width;
        }

        width = width * 100;
        height = height * 100;

        print("First Size= "+width);
        print("Second Size= "+height);
        if (width <= 92 && height<=46)
        {
            print("Class= "+1);
            return 1;
        }else if (width <= 120 && height <= 80)
        {
            print("Class= "+2);
            return 2;
        }else if (width <= 150 && height <= 80)
        {
            print("Class= "+3);
            return 3;
        }else if (width <= 240 && height <= 80)
        {
            print("Class= "+4);
            return 4;
        }
        else
        {
            print("Class= "+5);
            return 5;
        }

    }

}

/// <summary>
/// Base contract shared by the panel and number managers: loading, saving, pricing, listing,
/// descriptions, release handling and shipping class. LetterDragable reads view3D to keep the
/// delete bar hidden in 3D view.
/// </summary>
public abstract class QuarolinProduct : MonoBehaviour
{

    public bool view3D = false;


    public abstract void LoadEmpty();
    public abstract void LoadFromJSON(JSONObject json);
    public abstract float GetTotalPrice();
    public abstract string GetJSON();
    public abstract string GetProductType();
    public abstract ArrayList GetElements();
    public abstract void ReleasedElement();
    public abstract string GetAllDescriptions();
    public abstract int GetShippingClass();

    public void SetView3D(bool value)
    {
        view3D = value;
    }
}
