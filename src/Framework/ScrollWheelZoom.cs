/*
 * Zooms the orthographic camera on this object by zoomSpeed on each frame the scroll wheel turns,
 * keeping orthographicSize between 1 and 7.
 */
using UnityEngine;

namespace Framework {
    public class ScrollWheelZoom : MonoBehaviour {
        public float zoomSpeed = 0.5f; // The rate of change of the orthographic size in orthographic mode.

        private void Update() {
            //zoom out
            if (Input.GetAxis("Mouse ScrollWheel") < 0) {
                // Scrolling down grows the size, which zooms out. For example, 6.8 plus 0.5 is
                // capped at 7.
                GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize + zoomSpeed, 1f);
                GetComponent<Camera>().orthographicSize = Mathf.Min(GetComponent<Camera>().orthographicSize, 7f);
            }

            if (Input.GetAxis("Mouse ScrollWheel") > 0) {
                GetComponent<Camera>().orthographicSize = Mathf.Min(GetComponent<Camera>().orthographicSize - zoomSpeed, 7f);
                GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 1f);
            }
        }
    }
}
