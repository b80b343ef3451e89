/*
 * Toggles between editing the panel and viewing copies of it on two tracked image targets. Turning
 * AR on clears earlier copies under both targets, then clones the front panel cube and the holder
 * onto each. It links the holders to the first cube through FixedJoint, strips editing components,
 * and swaps cameras and UI. Turning AR off swaps them back and destroys the first cube and holder
 * copies. The four clone fields carry these objects from one call of SetARMode to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Switches between the editor view and the AR view, cloning the panel onto two image targets.
/// </summary>
public class ARManager : MonoBehaviour {

    public Camera mainCamera;
    public GameObject arCamera;

    public GameObject quarolinPanelHolder;

    public GameObject imageTargetHolder;
    public GameObject imageTargetHolder2;

    public GameObject frontPanelCube;
    public GameObject holder;

    public bool arMode;

    public GameObject[] objectsToHide;

    public GameObject backButton;

    /// <summary>
    /// Clones made when AR turns on; both stay null until the first call with true.
    /// </summary>
    GameObject newFrontPanelCube;
    GameObject newFrontPanelCube2;

    GameObject newHolder;
    GameObject newHolder2;


    public GameObject arPlane;

	// Use this for initialization
	void Start () {
        // Vuforia is initialised once, when the component starts, before any AR switch.
        VuforiaRuntime.Instance.InitVuforia();
	}

    public void SetARMode(bool value) {
        arMode = value;
        if (!value)
        {
            arPlane.SetActive(false);

            quarolinPanelHolder.SetActive(true);

            arCamera.SetActive(false);
            mainCamera.enabled = true;

            backButton.SetActive(false);

            SetVisibilityObjects(true);

            // The second cube and holder are not destroyed here; they stay under the second target
            // until the next switch into AR clears its children.
            Destroy(newFrontPanelCube);
            Destroy(newHolder);
        }
        else {

            // Clones from a previous AR session are removed before new ones are made.
            for (int i = 0; i < imageTargetHolder.transform.childCount; i++) {
                // Destroy is deferred to the end of the frame, so childCount does not shrink
                // inside the loop and indexing by i reaches every child.
                Destroy(imageTargetHolder.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < imageTargetHolder2.transform.childCount; i++)
            {
                Destroy(imageTargetHolder2.transform.GetChild(i).gameObject);
            }


            arPlane.SetActive(true);

            if (frontPanelCube != null)
            {

                // Clones start at world origin rotation; only their position comes from the
                // target.
                newFrontPanelCube = Instantiate(frontPanelCube, imageTargetHolder.transform.position, Quaternion.identity);
                // A second copy is made for the second target; later its joint and rigidbody are
                // removed so only the first copy is physically linked.
                newFrontPanelCube2 =  Instantiate(frontPanelCube, imageTargetHolder2.transform.position, Quaternion.identity);
                // Only the children of the clones are removed, keeping the root object itself.
                for (int i = 0; i < newFrontPanelCube.transform.childCount;i++) {
                    print("Name= "+  newFrontPanelCube.transform.GetChild(i).gameObject.name);
                    Destroy(newFrontPanelCube.transform.GetChild(i).gameObject);
                    // Both clones come from the same prefab, so index i names the matching child
                    // in each.
                    Destroy(newFrontPanelCube2.transform.GetChild(i).gameObject);
                }

            }

            newHolder = Instantiate(holder, imageTargetHolder.transform.position, Quaternion.identity);
            newHolder.transform.parent = imageTargetHolder.transform;
            // The holder sits 0.06 above each target.
            newHolder.transform.localPosition = new Vector3(0, 0.06f, 0);

            if (newFrontPanelCube != null)
            {
                // Requires the holder prefab to carry a FixedJoint and the cube a Rigidbody, or
                // these calls fail.
                newHolder.GetComponent<FixedJoint>().connectedBody = newFrontPanelCube.GetComponent<Rigidbody>();
            }

            newHolder2 = Instantiate(holder, imageTargetHolder2.transform.position, Quaternion.identity);
            newHolder2.transform.parent = imageTargetHolder2.transform;
            newHolder2.transform.localPosition = new Vector3(0, 0.06f, 0);
            if (newFrontPanelCube != null)
            {
                // Both holders link to the first clone's rigidbody.
                newHolder2.GetComponent<FixedJoint>().connectedBody = newFrontPanelCube.GetComponent<Rigidbody>();
            }

            if (newFrontPanelCube != null)
            {
                // Parenting the cubes to the targets makes them follow tracking; holders are
                // already parented from above.
                newFrontPanelCube.transform.parent = imageTargetHolder.transform;
                newFrontPanelCube2.transform.parent = imageTargetHolder2.transform;
            }
            else {
                // Without a cube, the holders get the parent they were already given, so this
                // changes nothing.
                newHolder.transform.parent = imageTargetHolder.transform;
                newHolder2.transform.parent = imageTargetHolder2.transform;
            }
            


            // Dragging and status markers are editor-only, so they are stripped from the AR
            // copies.
            Dragable[] dragables = newHolder.GetComponentsInChildren<Dragable>();
            foreach (Dragable d in dragables)
            {
                Destroy(d);
            }

            Dragable[] dragables2 = newHolder2.GetComponentsInChildren<Dragable>();
            foreach (Dragable d in dragables2)
            {
                Destroy(d);
            }

            Status[] statuses = newHolder.GetComponentsInChildren<Status>();
            foreach (Status s in statuses)
            {
                // The whole Status object is destroyed, while for Dragable only the component
                // goes.
                Destroy(s.gameObject);
            }


            Status[] statuses2 = newHolder2.GetComponentsInChildren<Status>();
            foreach (Status s in statuses2)
            {
                Destroy(s.gameObject);
            }




            arCamera.SetActive(true);
            mainCamera.enabled = false;

            backButton.SetActive(true);

            SetVisibilityObjects(false);

            quarolinPanelHolder.SetActive(false);

            // The handler on each target's parent is called directly with a status cast from -1
            // for both arguments, instead of waiting for a tracking event.
            imageTargetHolder.GetComponentInParent<DefaultTrackableEventHandler>().OnTrackableStateChanged((TrackableBehaviour.Status)(-1), (TrackableBehaviour.Status)(-1));
            imageTargetHolder2.GetComponentInParent<DefaultTrackableEventHandler>().OnTrackableStateChanged((TrackableBehaviour.Status)(-1), (TrackableBehaviour.Status)(-1));

            if (newFrontPanelCube2 != null)
            {
                Destroy(newFrontPanelCube2.GetComponent<FixedJoint>());
                Destroy(newFrontPanelCube2.GetComponent<Rigidbody>());
            }
            // These run even when no cube was cloned, removing the joint and rigidbody from the
            // second holder in every case.
            Destroy(newHolder2.GetComponent<FixedJoint>());
            Destroy(newHolder2.GetComponent<Rigidbody>());
        }
    }

    /// <summary>
    /// Shows or hides every object in objectsToHide; true restores the editor UI, false clears it
    /// for AR.
    /// </summary>
    private void SetVisibilityObjects(bool value)
    {
        foreach (GameObject o in objectsToHide) {
            o.SetActive(value);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
