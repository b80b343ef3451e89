/*
 * Routes editor actions to the property panels. Adding an object switches the tab view to page 1.
 * Selecting an object hides both property panels, then shows the one that matches its type and
 * hands the object to panelManager. The width slider resizes the resize target when one is set.
 */
using System.Collections;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

public class PropertisManager : MonoBehaviour {
    
    public MaterialSlider widthSlider;
    public Resize resize;

    public PanelManager panelManager;

    public GameObject holder;

    public GameObject cameraPrefab;
    public GameObject boxPrefab;

    public GameObject wideoDomofonPrefab;
    public TabView tabview;

    public GameObject selectedObject;

    public GameObject panelCamera;

    public GameObject panelPanel;

    public ArrayList objects = new ArrayList();

    public GameObject[] models;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void onValueChange () {
        // Without a resize target, slider changes are ignored.
        if (resize != null) {
            resize.setWidth(widthSlider.slider.value);
        }
    }

    public void addObjectCamera () {
        addObject(cameraPrefab, "Camera");
        tabview.SetPage(1);
    }

    public void addObjectBox () {
        addObject(boxPrefab, "Box");
        tabview.SetPage(1);
    }

    public void addObjectWideoDomofon () {
        addObject(wideoDomofonPrefab, "Wideodomofon");
        tabview.SetPage(1);
    }

    public void addObject (GameObject prefab, string objType) {
    }

    public void selectObject (string objectType, GameObject selObj) {
        tabview.SetPage(1);
        print("Type = " + objectType);
        selectedObject = selObj;

        panelPanel.SetActive(false);
        panelCamera.SetActive(false);

        // Panel and Camera types both hand the object to panelManager; any other type leaves both
        // panels hidden and only records the selection.
        if (objectType.Equals("Panel")) {
            panelPanel.SetActive(true);
            panelManager.gameObject = selectedObject;
        }
        if (objectType.Equals("Camera")) {
            panelCamera.SetActive(true);
            panelManager.gameObject = selectedObject;
        }
    }
}
