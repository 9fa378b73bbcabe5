using UnityEngine;

namespace Framework {
    [ExecuteInEditMode]
    public class MainCamera : MonoBehaviour {
        private GameObject playerGO;

        public float distance = -10;
        private int lastScreenWidth, lastScreenHeight;

        /// <summary>
        /// Throws if no object is tagged Player.
        /// </summary>
        private void Start() {
            playerGO = GameObject.FindGameObjectWithTag("Player");
            transform.position = new Vector3(playerGO.transform.position.x, playerGO.transform.position.y, distance);
        }

        public void OnLevelAfterLoad() { }

        /// <summary>
        /// Follows the player in X only; Y is left to whatever set it.
        /// </summary>
        public void FixedUpdate() {
            //Always sit in Player's X position, to avoid some issues when we bound revive location for camera in Y axis
            transform.position = new Vector3(playerGO.transform.position.x, transform.position.y, distance);

            // Tells the camera-fitted sprites when the screen size changes, the first frame included.
            if (Screen.width != lastScreenWidth || Screen.height != lastScreenHeight) {
                lastScreenWidth = Screen.width;
                lastScreenHeight = Screen.height;
                GameManager.Events.PostNotification(GetComponent<Camera>(), EventsManager.Events.OnCameraResized);
            }
        }
    }
}
