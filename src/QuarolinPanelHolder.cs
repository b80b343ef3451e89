/*
 * Strips the editing scaffolding from a built panel before AR display. Children of the front panel
 * cube and the box are destroyed, Dragable components are removed but their objects kept, and
 * every object under holder carrying Status is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;


public class QuarolinPanelHolder : MonoBehaviour {


    public GameObject frontPanelCube;
    public GameObject box;





    public GameObject holder;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClearHolderForAR()
    {
        for (int i = 0; i < frontPanelCube.transform.childCount; i++)
        {
            Destroy(frontPanelCube.transform.GetChild(i).gameObject);
        }

        Destroy(box);

        Dragable[] dragables = holder.GetComponentsInChildren<Dragable>();
        foreach (Dragable d in dragables)
        {
            Destroy(d);
        }


        Status[] statuses = holder.GetComponentsInChildren<Status>();
        foreach (Status d in statuses)
        {
            Destroy(d.gameObject);
        }




    }
}
