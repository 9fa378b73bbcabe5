/*
 * Keeps this object's position inside the main camera's world rectangle every frame, one axis at a
 * time. With bounds included, the sprite's half-size is subtracted so the whole sprite stays
 * visible. Without it, the half-size is added so the sprite can go until it has just left the
 * view. The SpriteRenderer is fetched in Start and fetched again while it is missing.
 */
using UnityEngine;

namespace Framework {
    public class ClampSpriteToCamera : MonoBehaviour {
        private SpriteRenderer spriteRenderer;

        public bool clampVertical = true;
        public bool clampHorizontal = true;

        public bool includeSpriteBoundsX = true;
        public bool includeSpriteBoundsY = true;

        public void Start() {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        // Update is called once per frame
        public void Update() {
            if (spriteRenderer != null) {
                Rect camWorldPosition = Util.GetCameraRectWorldPosition(Camera.main);

                float clampedPositionX = 0.0f;
                float clampedPositionY = 0.0f;

                if (clampHorizontal) {
                    if (includeSpriteBoundsX) {
                        // Example: with the camera spanning x -5 to 5 and a sprite 2 wide, the
                        // range is -4 to 4, so both sprite edges stay on screen.
                        clampedPositionX = Mathf.Clamp(transform.position.x, camWorldPosition.xMin + spriteRenderer.bounds.size.x / 2,
                            camWorldPosition.xMax - spriteRenderer.bounds.size.x / 2);
                    } else {
                        // With the same camera and sprite, the range is -6 to 6, so the centre may
                        // pass the view edge until the sprite is fully outside.
                        clampedPositionX = Mathf.Clamp(transform.position.x, camWorldPosition.xMin - spriteRenderer.bounds.size.x / 2,
                            camWorldPosition.xMax + spriteRenderer.bounds.size.x / 2);
                    }
                }
                else {
                    clampedPositionX = transform.position.x;
                }
                
                if (clampVertical) {
                    if (includeSpriteBoundsY) {
                        clampedPositionY = Mathf.Clamp(transform.position.y, camWorldPosition.yMin + spriteRenderer.bounds.size.y/2,
                            camWorldPosition.yMax - spriteRenderer.bounds.size.y/2);
                    }
                    else {
                        clampedPositionY = Mathf.Clamp(transform.position.y, camWorldPosition.yMin - spriteRenderer.bounds.size.y / 2,
                            camWorldPosition.yMax + spriteRenderer.bounds.size.y / 2);
                    }

                }
                else {
                    clampedPositionY = transform.position.y;
                }
                transform.position = new Vector3(clampedPositionX, clampedPositionY, transform.position.z);
            }
            else {
                // While no renderer is found, the lookup is repeated only on frames where
                // GameManager.InputAllowed is zero.
                if (GameManager.InputAllowed == 0) {
                    spriteRenderer = GetComponent<SpriteRenderer>();
                }
            }
        }
    }
}
