/*
 * Base for screens that show or hide a required Canvas component while keeping enabledCanvas and
 * canvas.enabled in step; GUIManager drives the subclasses through ToggleEnabled and Disable.
 */
using UnityEngine;

namespace Framework
{
    [RequireComponent(typeof(Canvas))]
    public class ToggleCanvas : MonoBehaviour
    {
        // Can be activated from unity editor
        [SerializeField]
        protected bool enabledCanvas;
        protected Canvas canvas;

        public ToggleCanvas()
        {

        }

        protected virtual void Start()
        {
            // canvas is assigned only here, so ToggleEnabled, Disable or GetCanvas called before
            // Start meet a null canvas.
            canvas = GetComponent<Canvas>();
            canvas.enabled = enabledCanvas;
        }

        public virtual void ToggleEnabled()
        {
            enabledCanvas = !enabledCanvas;
            canvas.enabled = enabledCanvas;
        }

        public virtual Canvas GetCanvas()
        {
            return canvas;
        }

        public virtual void Disable()
        {
            enabledCanvas = false;
            canvas.enabled = enabledCanvas;
        }
    }
}
