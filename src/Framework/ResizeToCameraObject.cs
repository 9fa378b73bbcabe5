/*
 * Pins a sprite to a corner of an orthographic camera's view each time the camera-resized event
 * arrives for the camera set in cameraToFit. The alignment values pick which edges are used.
 * Padding moves the sprite by fractions of the view size. offsetSpriteSize shifts the sprite by
 * half its size so the whole sprite sits inside the chosen edges.
 */
using UnityEngine;

namespace Framework {
    public class ResizeToCameraObject : MonoBehaviour {
        public Camera cameraToFit;
        public PixelPadding pixelPadding;
        public H_ALIGN hAlign;
        public V_ALIGN vAlign;
        public bool offsetSpriteSize = true;


        private void Start() {
            GameManager.Events.AddListener(this, EventsManager.Events.OnCameraResized);
        }

        public void OnCameraResized(Camera camera) {
            Bounds bounds = GetComponent<SpriteRenderer>().bounds;
            // Events for any other camera are ignored.
            if (cameraToFit == camera) {
                cameraToFit = camera;
                RepositionSprite(bounds, camera);
            }
        }

        private void RepositionSprite(Bounds bounds, Camera camera) {
            float camHeight = camera.orthographicSize; //In ortho mode, orthographicSize is half the size of the vertical bounds
            float camWidth = camera.aspect*camHeight;

            float halfScreenWidth = 0;
            float halfScreenHeight = 0;
            float spriteRendererAdaptedLeftEdgeX;

            if (hAlign == H_ALIGN.LEFT) {
                // Padding is a fraction of the full view width (2 * camWidth). Example: camWidth 8
                // with leftPadding 0.1 puts the edge at -8 + 1.6 = -6.4.
                spriteRendererAdaptedLeftEdgeX = -camWidth +
                                                 ((pixelPadding.leftPadding*camWidth*2) - (pixelPadding.rightPadding*camWidth*2));
                if (offsetSpriteSize) {
                    halfScreenWidth = bounds.size.x/2;
                }
            }
            else {
                // The same subtraction applies here, so leftPadding still moves the sprite right
                // and rightPadding still moves it left.
                spriteRendererAdaptedLeftEdgeX = camWidth -
                                                 ((pixelPadding.rightPadding*camWidth*2) -
                                                  (pixelPadding.leftPadding*camWidth*2));
                if (offsetSpriteSize) {
                    halfScreenWidth = -bounds.size.x/2;
                }
            }

            float spriteRendererAdaptedTopEdgeY;
            if (vAlign == V_ALIGN.BOTTOM) {
                // In either vertical alignment, bottomPadding raises the point and topPadding
                // lowers it.
                spriteRendererAdaptedTopEdgeY = -camHeight +
                                                ((pixelPadding.bottomPadding*camHeight*2) -
                                                 (pixelPadding.topPadding*camHeight)*2);
                if (offsetSpriteSize) {
                    halfScreenHeight = bounds.size.y/2;
                }
            }
            else {
                spriteRendererAdaptedTopEdgeY = camHeight -
                                                ((pixelPadding.topPadding*camHeight*2) -
                                                 (pixelPadding.bottomPadding*camHeight*2));
                if (offsetSpriteSize) {
                    halfScreenHeight = -bounds.size.y/2;
                }
            }

            // The camera's position is added, so every offset above is relative to the view
            // centre. z is forced to 0.
            transform.position = new Vector3(spriteRendererAdaptedLeftEdgeX + halfScreenWidth + camera.transform.position.x,
                spriteRendererAdaptedTopEdgeY + halfScreenHeight + camera.transform.position.y, 0);
        }

        public enum H_ALIGN {
            LEFT,
            RIGHT
        }

        public enum V_ALIGN {
            TOP,
            BOTTOM
        }

        [System.Serializable]
        public class PixelPadding {
            /// <summary>
            /// These values are fractions of the view size, not pixels, as the arithmetic in
            /// RepositionSprite shows.
            /// </summary>
            public float leftPadding;
            public float rightPadding;
            public float topPadding;
            public float bottomPadding;
        }
    }
}
