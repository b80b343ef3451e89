/*
 * Each frame, scrolling the mouse wheel forward zooms the attached camera in by lowering its
 * orthographic size or field of view, kept within set bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScrollZoom : MonoBehaviour {

    public Camera	camera;
	public float 	maxPerspectiveSize = 2f;
    public float	minPerspectiveSize = 50;
	public float 	maxSize = 0.1f;
	public float 	minSize = 9;
    private float 	sensitivity = 1.0f;

    public void Start() {
        camera = this.GetComponent<Camera>();
    }

    private void Update() {
		
		float m = 0.0f;

		m += Input.GetAxis ("Mouse ScrollWheel") * sensitivity;

		if (camera != null && camera.orthographic) {
			camera.orthographicSize -= m;
			// maxSize is the floor and minSize the ceiling here, so with defaults the size stays
			// between 0.1 and 9.
			camera.orthographicSize = Mathf.Max (camera.orthographicSize, maxSize);
			camera.orthographicSize = Mathf.Min (camera.orthographicSize, minSize);
		} else if (camera != null) {
			camera.fieldOfView -= m;
			camera.fieldOfView = Mathf.Clamp (camera.fieldOfView, maxPerspectiveSize, minPerspectiveSize);
		}
	}
}
