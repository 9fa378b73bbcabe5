using UnityEngine;

namespace Framework {
    /// <summary>
    /// Two-finger pinch zooms this object's camera.
    /// </summary>
    public class PinchZoom : MonoBehaviour {
        public float perspectiveZoomSpeed = 0.5f; // The rate of change of the field of view in perspective mode.
        public float orthoZoomSpeed = 0.5f; // The rate of change of the orthographic size in orthographic mode.

        private void Update() {
            // If there are two touches on the device...
            if (Input.touchCount == 2) {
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
                if (GetComponent<Camera>().isOrthoGraphic) {
                    // ... change the orthographic size based on the change in distance between the touches.
                    GetComponent<Camera>().orthographicSize += (deltaMagnitudeDiff*orthoZoomSpeed);

                    // Make sure the orthographic size stays between 1 and 7.
                    GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 1f);
                    GetComponent<Camera>().orthographicSize = Mathf.Min(GetComponent<Camera>().orthographicSize, 7f);
                }
                else {
                    // Otherwise change the field of view based on the change in distance between the touches.
                    GetComponent<Camera>().fieldOfView += (deltaMagnitudeDiff*perspectiveZoomSpeed);

                    // Clamp the field of view to make sure it's between 0 and 180.
                    GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
                }
            }
        }
    }
}
