/*
 * Sends a sprite across the main camera's view from left to right, and restarts it from the left
 * each time it has passed the right edge. The first camera-resized event starts the loop, and
 * Update watches for each crossing. OnLogOut stops the sprite and parks it far away until the next
 * resize event.
 */
#pragma warning disable 168 


using UnityEngine;

namespace Framework {
    public class CrossScreenHorizontally : MonoBehaviour {
        private SpriteRenderer spriteRenderer;
        private bool isGameStarted = false;

        public float speed = 0.3f;

        /// <summary>
        /// The value -9000 means no right edge is set. While it holds, Update does nothing.
        /// </summary>
        private float rightEdgeX = -9000;

        // Use this for initialization
        private void Start() {
            spriteRenderer = GetComponent<SpriteRenderer>();
            GameManager.Events.AddListener(this,EventsManager.Events.OnCameraResized);
        }
	
        // Update is called once per frame
        private void Update() {
            if (rightEdgeX != -9000) {
                // This fires once the sprite's left edge is past the stored right edge, that is,
                // once the sprite has fully left the view.
                if (transform.position.x - (spriteRenderer.bounds.size.x / 2) > rightEdgeX && isGameStarted) {
                    rightEdgeX = -9000;

                    MoveCloudFromLeftToRight();
                }
            }
        }

        public void OnCameraResized(Camera camera) {
            if (!isGameStarted) {
                isGameStarted = true;

                MoveCloudFromLeftToRight();
            }
        }

        public void OnLogOut() {
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            gameObject.transform.position = new Vector3(-9000, -9000);
            isGameStarted = false;
        }

        private void MoveCloudFromLeftToRight() {
            float camHeight = Camera.main.orthographicSize; //In ortho mode, orthographicSize is half the size of the vertical bounds
            float camWidth = Camera.main.aspect*camHeight;

            float halfScreenWidth = 0;
            float halfScreenHeight = 0;
            float cloudAdaptedLeftEdgeX = -camWidth;

            halfScreenWidth = -spriteRenderer.bounds.size.x/2;

            float cloudAdaptedTopEdgeY = camHeight;
            // Half the height times two is the full sprite height, so the centre sits one full
            // height below the top of the view.
            halfScreenHeight = -(spriteRenderer.bounds.size.y/2)*2;

            // The start x puts the sprite's right edge on the camera's left edge, so it enters
            // from just off screen.
            float cloudInitialPosX = cloudAdaptedLeftEdgeX + halfScreenWidth + Camera.main.transform.position.x;
            float cloudInitialPosY = cloudAdaptedTopEdgeY + halfScreenHeight + Camera.main.transform.position.y;

            transform.position = new Vector3(cloudInitialPosX, cloudInitialPosY, 0);

            cloudAdaptedLeftEdgeX = camWidth;
            halfScreenWidth = spriteRenderer.bounds.size.x/2;
            // The target puts the sprite's left edge on the camera's right edge, which is exactly
            // the point Update tests for.
            rightEdgeX = cloudAdaptedLeftEdgeX + halfScreenWidth + Camera.main.transform.position.x;
            Vector3 targetPos = new Vector3(rightEdgeX, cloudInitialPosY, 0);

            gameObject.GetComponent<Rigidbody2D>().velocity = Util.MoveTowards(transform.position, targetPos, speed);
        }
    }
}
