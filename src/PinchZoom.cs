using UnityEngine;

// This script zooms the camera view using pinch gesture

public class PinchZoom : MonoBehaviour
{
    public Camera camera;

    public float perspectiveZoomSpeed = 0.5f; // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.001f; // The rate of change of the orthographic size in orthographic mode.
    public float maxSize = 0.1f;
    public float minSize = 9f;
    public float maxPerspectiveSize = 2;
    public float minPerspectiveSize = 50; 


    public void Start()
    {
        // Replaces any camera set in the Inspector with the Camera on this same object, so camera
        // is null if this object has none.
        camera = GetComponent<Camera>();
    }

    void Update()
    {

        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            // If the camera is orthographic...
            if (camera != null && camera.orthographic)
            {
                // ... change the orthographic size based on the change in distance between the touches.
                camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                // Keep the orthographic size between maxSize and minSize.
                camera.orthographicSize = Mathf.Max(camera.orthographicSize, maxSize);
                camera.orthographicSize = Mathf.Min(camera.orthographicSize, minSize);
            }
            else if (camera != null)
            {
                // Otherwise change the field of view based on the change in distance between the touches.
                camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
                // Clamp the field of view between maxPerspectiveSize and minPerspectiveSize.
                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, maxPerspectiveSize, minPerspectiveSize);
            }
        }
    }



}
