/*
 * Keeps the list of number-text elements for a number product and handles adding, selecting,
 * deleting, pricing, saving and shipping class for them. AddElement allows up to 10 NUMBER_TEXT
 * elements, parents each under holder, wires it back to this manager and selects it. Prices are
 * recomputed on a timer: UpdatePrice schedules DelayUpdatePrice 0.1 s later, and most callers
 * invoke UpdatePrice itself after a further delay. GetJSON and LoadFromJSON share one "Elements"
 * array, so loading replays elements in their saved order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuarolinNumberManager : QuarolinProduct, ICanDragCamera {




    

    public Camera mainCamera;

    public GameObject grid;
    public GameObject deleteBar;

    public Text priceText;


    public Transform holder;

    public GameObject prefabText;

    public BaseElementsManager elementsManager;

    public ArrayList elements = new ArrayList ();
    public BaseElement selectedElement1;
    public float totalPrice=0;

    // Use this for initialization
    void Start () {
     
    }
	
	// Update is called once per frame
	void Update () {
       
    }

    public override ArrayList GetElements()
    {
        return elements;
    }

    /// <summary>
    /// Unlike AddElement, this copy is not put in elements, so it is not priced, saved or counted
    /// toward the cap.
    /// </summary>
    public void AddText1(){
        Instantiate(prefabText, holder);
    }


    public void SetSelectedElement(BaseElement obj){
        selectedElement1=obj;
        elementsManager.SelectedElement (obj);
		if (obj.elementType == BaseElement.PANEL) {
		}
	}
	public void AddElementGUI(int elementType){
		AddElement (elementType,false,true);
		// Together with AddElement's own 0.5 s invoke, the price is recomputed about 0.2 s and 0.6
		// s after the click.
		Invoke ("UpdatePrice",0.1f);
	}



    public BaseElement AddElement(int elementType,bool center,bool centerTop) {

		GameObject obj = null;

		if (elementType == BaseElement.NUMBER_TEXT) {
			// Fewer than 10 existing lets the 10th in; at 10, obj stays null and the method
			// returns null.
			if (ExistsElement (elementType) < 10) {
                obj = Instantiate(prefabText, holder);
                obj.GetComponent<NumberTextElement2>().SetQuarolinNumberManager(this);
                if (centerTop){
                    obj.GetComponent<NumberTextElement2>().CenterTop();
                }

			}
		} 

		

		if(obj != null){
            obj.GetComponent<SelectableNumberElement>().quarolinNumberManager=this;
			elements.Add (obj.GetComponent<BaseElement> ());
			SetSelectedElement (obj.GetComponent<BaseElement> ());
			Invoke ("UpdatePrice",0.5f);
            return obj.GetComponent<BaseElement>();
		}
        return null;


	}

	/// <summary>
	/// Exceptions raised while reading an element are swallowed, so that element is simply not
	/// counted.
	/// </summary>
	public int ExistsElement(int elementType){
		int el = 0;

		foreach (BaseElement element in elements) {
            try
            {
                if (element.elementType == elementType)
                {
                    print("Elemenety type=" + elementType);
                    el++;
				}
            }catch(Exception e){
            }
		}

		return el;
	}




    public void UpdatePrice()
    {
        Invoke("DelayUpdatePrice", 0.1f);
    }

    private void DelayUpdatePrice()
    {
        totalPrice = 0;

        foreach (BaseElement e in elements)
        {
            totalPrice += e.GetPrice();
        }

        // Example: elements priced 40 and 25.5 show as "65.5 zł", with no fixed number of
        // decimals.
        priceText.text =  string.Empty + totalPrice + " zł";

    }



	public void OnEnable(){
		UpdatePrice ();
	}


	public bool CanDragCamera(){
		foreach (BaseElement e in elements) {

            // Assumes every element carries NumberTextElement2; any element being dragged blocks
            // camera dragging.
            if (e.gameObject.GetComponent<NumberTextElement2>().dragging)
            {
                return false;
            }
		}
		return true;
	}




	public override void ReleasedElement(){
		if (deleteBar.GetComponent<DeleteBar> ().isOver) {
			removeSelectedElement ();
			// Clearing isOver means a later release deletes only if the bar sets it again.
			deleteBar.GetComponent<DeleteBar> ().isOver = false;
		}
	}


    public void removeSelectedElement(){
		
		elements.Remove (selectedElement1);
		Destroy (selectedElement1.gameObject);
        Invoke("UpdatePrice",0.5f);
	}





  



    public override void LoadEmpty()
    {
        AddElement(BaseElement.NUMBER_TEXT,true,false);
        Invoke("UpdatePrice",0.5f);
    }

    /// <summary>
    /// The selected element ends up being the last one loaded, if any; AddElement returns null past
    /// the 10-letter cap, and the next call then throws.
    /// </summary>
    public override void LoadFromJSON(JSONObject json)
    {
        BaseElement obj=null;

        JSONObject elementsArray = json["Elements"];
        for (int i = 0; i < elementsArray.Count; i++)
        {
            JSONObject elementJSON = elementsArray[i];

            print("AddElement "+(int)elementJSON["elementType"].i);

            // obj keeps the last added element, which is selected after the loop.
            obj=AddElement((int)elementJSON["elementType"].i,false,false);
            obj.LoadFromJSON(elementJSON);
            print("EL i ="+i);
        }



        if (obj != null)
        {
            SetSelectedElement(obj);
        }
        Invoke("UpdatePrice", 0.5f);
    }




    public override float GetTotalPrice()
    {
        // Truncates toward zero, so 65.9 is reported as 65.
        return (int)totalPrice;
    }

    public override string GetJSON()
    {
        JSONObject json = new JSONObject();

       
        JSONObject elementsArray = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = 0; i < elements.Count; i++)
        {
            elementsArray.Add(((BaseElement)elements[i]).GetJSON());
        }

        json.AddField("Elements", elementsArray);

        return json.ToString();
    }


    public override string GetProductType()
    {
        return "number";
    }

    public override string GetAllDescriptions()
    {
        string text = string.Empty;

        foreach (BaseElement e in elements)
        {
            text += e.GetDescription()+"\n";
        }


        return text;
    }

    /// <summary>
    /// The tallest element decides: 92 or less gives class 1, up to 120 class 2, up to 150 class 3,
    /// up to 240 class 4, above that class 5. For example, 130 gives 3, and an empty list gives 1.
    /// </summary>
    public override int GetShippingClass()
    {
        float maxHeight = 0;

        for (int i = 0; i < elements.Count; i++)
        {

            NumberTextElement2 numElement=elements[i] as NumberTextElement2;
            if (numElement.height > maxHeight)
            {
                maxHeight = numElement.height;

            }

        }

        if (maxHeight <= 92)
        {
            return 1;
        }else if (maxHeight <= 120)
        {
            return 2;
        }else if (maxHeight <= 150)
        {
            return 3;
        }else if (maxHeight <= 240)
        {
            return 4;
        }
        else
        {
            return 5;
        }
    }
}
