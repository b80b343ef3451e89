/*
 * Switches between the main camera and an orbit view of the product. Active saves the orbit
 * camera's pose, fits its field of view to the front panel, swaps the cameras, shows the rotation
 * controls and the watermark, hides the listed objects and resets the sphere. Deactive undoes each
 * step and puts the saved pose back.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotationCameraManager : MonoBehaviour {

    public GameObject mainCamera;
    public GameObject aroundCamera;
    public GameObject backButton;
    public GameObject rotationPlane;
    public Transform frontPanel;

    public Image waterMark;

    public GameObject[] objectsToHide;

    private Vector3 aroundCameraPos;
    private Quaternion aroundCameraRot;

    public Transform sphere;


    public void ResetRotation () {
        sphere.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void Active () {
        aroundCameraPos = aroundCamera.transform.position;
        aroundCameraRot = aroundCamera.transform.rotation;
        if (frontPanel != null) {
            // The panel size in cm divided by 3.75 becomes the field of view in degrees, taken
            // from the larger side: a 0.75 by 0.40 panel gives 20.
            float width = (frontPanel.localScale.x * 100) / 3.75f;
            float height = (frontPanel.localScale.y * 100) / 3.75f;
            if (width > height) {
                aroundCamera.GetComponent<Camera>().fieldOfView = width;
            } else {
                aroundCamera.GetComponent<Camera>().fieldOfView = height;
            }
        }
        
        aroundCamera.SetActive(true);
        mainCamera.SetActive(false);
        rotationPlane.SetActive(true);
        backButton.SetActive(true);

        foreach(GameObject obj in objectsToHide) {
            // Null entries in the list are skipped.
            if (obj != null) {
                obj.SetActive(false);
            }
        }

        if (waterMark != null) {
            waterMark.gameObject.SetActive(true);
        }
        ResetRotation();
    }

    public void Deactive () {
        sphere.transform.rotation = Quaternion.Euler(0f,0f,0f);
        // Restores the pose saved by the last Active; before any Active, these fields hold default
        // values.
        aroundCamera.transform.rotation = aroundCameraRot;
        aroundCamera.transform.position = aroundCameraPos;
        aroundCamera.SetActive(false);
        mainCamera.SetActive(true);
        backButton.SetActive(false);
        rotationPlane.SetActive(false);
        foreach(GameObject obj in objectsToHide) {
            if (obj != null) {
                obj.SetActive(true);
            }
        }

        if (waterMark != null) {
            waterMark.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
