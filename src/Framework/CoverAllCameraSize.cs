/*
 * Stretches this object's sprite to fill an orthographic camera's whole view each time the
 * camera-resized event arrives. Objects without a SpriteRenderer are left unchanged.
 */
using UnityEngine;

namespace Framework {
    public class CoverAllCameraSize : MonoBehaviour {
        void Start() {
            GameManager.Events.AddListener(this, EventsManager.Events.OnCameraResized);
        }

        public void OnCameraResized(Camera camera) {
            SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
            if (sr != null) {
                ResizeSpriteRenderers(sr, camera);
            }
        }

        void ResizeSpriteRenderers(SpriteRenderer sr, Camera camera) {
            // Scale is reset first. Each axis is then overwritten separately, so the z scale stays
            // at 1.
            transform.localScale = new Vector3(1, 1, 1);

            float width = sr.sprite.bounds.size.x;
            float height = sr.sprite.bounds.size.y;

            float worldScreenHeight = camera.orthographicSize * 2;
            // Visible height is twice orthographicSize, and width follows the screen aspect. For
            // example, size 5 on a 1920x1080 screen gives 10 by about 17.78 world units.
            float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

            Vector3 xWidth = transform.localScale;
            xWidth.x = worldScreenWidth / width;
            transform.localScale = xWidth;

            Vector3 xHeight = transform.localScale;
            xHeight.y = worldScreenHeight / height;
            transform.localScale = xHeight;
        }
    }
}
