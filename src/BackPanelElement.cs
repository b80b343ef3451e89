/*
 * A panel back plate element that scales itself together with an inner box child, takes its look
 * from a material, and reports validity from its Dragable component.
 */
using UnityEngine;

public class BackPanelElement : BaseElement
{
    public GameObject box;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetColor(Material color)
    {
        gameObject.GetComponent<Renderer>().material = color;


    }

    public void SetWidth(float width)
    {
        transform.localScale = new Vector3(width, transform.localScale.y, transform.localScale.z);
        // The inner box is kept 0.06 smaller than the plate: for example, width 1.0 gives a box
        // width of 0.94.
        box.transform.localScale = new Vector3(width - 0.06f, box.transform.localScale.y, box.transform.localScale.z);
    }

    public void SetHeight(float height)
    {
        transform.localScale = new Vector3(transform.localScale.x, height, transform.localScale.z);
        box.transform.localScale = new Vector3(box.transform.localScale.x, height - 0.06f, box.transform.localScale.z);
    }

    public void SetDepth(float depth)
    {
        // Depth scales only the inner box, and the plate's own z scale stays unchanged.
        box.transform.localScale = new Vector3(box.transform.localScale.x, box.transform.localScale.y, depth);
    }

    public override bool IsCorrect()
    {
        // The component is fetched lazily, so the check works even if BaseElement.Update has not
        // yet cached it.
        if (dragable == null)
        {
            dragable = GetComponent<Dragable>();
        }
        return dragable.correct;
    }

    public override string GetDescription()
    {
        string description = string.Empty;
        description += elementName;

        return description;
    }

}
