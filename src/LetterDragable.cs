/*
 * Turns a press-and-hold on a letter into a drag of its parent number element. Mouse-down and
 * mouse-enter arm the hold. Update adds to touchTime while one touch is present, and after 0.6 s
 * it enables dragging and shows the delete bar outside 3D view. OnMouseDrag then shifts the parent
 * by the pointer's world-space delta, and OnMouseUp resets the flags and lets the number manager
 * delete the selection if released over the bar.
 */
using UnityEngine;

public class LetterDragable : MonoBehaviour
{
    public Vector3 lastPosition;
    public Vector3 dif;
    public GameObject deleteBar;
    private NumberTextElement numberElement;

    public QuarolinNumberManager quarolinNumberManager;

    private Transform parent;

    private Vector3 dist;
    private float posX;
    private float posY;

    public bool isTouch = false;
    public float touchTime = 0;
    public bool dragging = false;

    public bool isDraggableValue = false;
    /// <summary>
    /// The setter mirrors the flag into the parent's NumberTextElement, so it relies on Start
    /// having cached numberElement.
    /// </summary>
    public bool isDraggable
    {
        get
        {
            return isDraggableValue;
        }
        set
        {
            isDraggableValue = value;
            numberElement.isDragable = value;
        }
    }



    public bool oneTouch = false;
    public bool onTouch = false;

    public Vector3 lastMousePos;
    public Vector3 newMousePos;


    // Use this for initialization
    void Start()
    {
        parent = transform.parent;
        numberElement = parent.gameObject.GetComponent<NumberTextElement>();

    }

    // Update is called once per frame
    void Update()
    {

        // The timer runs only while the press began on this letter, the pointer has entered it and
        // there is one touch. Losing any of these turns dragging off but leaves touchTime as it
        // was.
        if (isTouch)
        {
            if (oneTouch && onTouch)
            {
                touchTime += Time.deltaTime;
                if (touchTime > 0.6f)
                {
                    isDraggable = true;

                    if (!deleteBar.activeInHierarchy && !quarolinNumberManager.view3D)
                    {
                        deleteBar.SetActive(true);
                    }
                }
                else
                {
                    isDraggable = false;
                }
            }
            else
            {
                isDraggable = false;
            }
        }
        else
        {

            isDraggable = false;
        }





        // oneTouch is written after the hold check, so that check sees the value from the previous
        // frame.
        if (Input.touchCount == 1)
        {
            oneTouch = true;
        }
        else
        {
            oneTouch = false;
        }


    }



    private void OnMouseDrag()
    {

        // Moves only after the hold has completed, with exactly one touch and the pointer not over
        // an EventSystem object.
        if (isDraggableValue && oneTouch && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            // Example: lastMousePos (1, 2) and newMousePos (1.5, 2.25) give dif (-0.5, -0.25), so
            // the parent moves 0.5 right and 0.25 up, with z forced to 0.
            print("DRAG");
            // RayCast Mouse position
            newMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // Calculated the difference of the Mouse position between this frame and the previous frame
            Vector3 dif = new Vector3(lastMousePos.x - newMousePos.x, lastMousePos.y - newMousePos.y, 0);
            // Set this gameobjects new local position to the old local position minus the mouse position difference.
            parent.position = new Vector3(parent.position.x - dif.x, parent.position.y - dif.y, 0);
            // Set the new Mouse position as the old mouse position for the next frame
            lastMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }

    }




    private void OnMouseDown()
    {
        print("ON MOUSE DOWN");
        isTouch = true;
        touchTime = 0;

        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            // Selection goes through the number element's own manager reference, while OnMouseUp
            // uses this component's quarolinNumberManager field, so both must be assigned.
            numberElement.quarolinNumberManager.SetSelectedElement(numberElement.gameObject.GetComponent<BaseElement>());
            dragging = true;
            numberElement.dragging = true;


            dist = Camera.main.WorldToScreenPoint(transform.position);
            posX = Input.mousePosition.x - dist.x;
            posY = Input.mousePosition.y - dist.y;


            lastMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }


    private void OnMouseEnter()
    {
        onTouch = true;
    }
    private void OnMouseExit()
    {
        print("MOUSE EXIT");
    }

    private void OnMouseUp()
    {
        print("ON MOUSE UP");
        isTouch = false;
        touchTime = 0;

        quarolinNumberManager.ReleasedElement();
        dragging = false;
        numberElement.dragging = false;
        onTouch = false;
        deleteBar.SetActive(false);
    }

    public void SetColor(Color color)
    {
        foreach (Material m in GetComponent<Renderer>().materials)
        {
            m.SetColor("_Color", color);
        }
    }



}
