/*
 * Registers for the new-game event. When that event arrives through SendMessage, it enables every
 * SpriteRenderer on this object and its children, inactive ones included.
 */
using UnityEngine;

namespace Framework {
    public class BackgroundController : MonoBehaviour {
        void Start() {
            GameManager.Events.AddListener(this, EventsManager.Events.OnNewGameStart);
        }

        public void OnNewGameStart() {
            foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true)) {
                sr.enabled = true;
            }
        }
    }
}
