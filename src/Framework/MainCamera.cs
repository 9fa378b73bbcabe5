using UnityEngine;

namespace Framework {
    [ExecuteInEditMode]
    public class MainCamera : MonoBehaviour {
        private GameObject playerGO;

        public float distance = -10;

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
        }
    }
}
