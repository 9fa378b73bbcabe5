/*
 * Snaps the object's x and y to multiples of snapValue on every Update, edit mode included, and
 * pins z to depth.
 */
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode]
    public class EditorModeGridSnap : MonoBehaviour
    {
        public float depth;
        public float snapValue = 1f;

        public EditorModeGridSnap()
        {

        }

        void Update()
        {
            // Example: snapValue 0.5 gives i = 2, so x = 1.3 becomes Round(2.6) / 2 = 1.5.
            var i = 1f / snapValue;
            var x = Mathf.Round(transform.position.x * i) / i;
            var y = Mathf.Round(transform.position.y * i) / i;
            var z = depth;
            transform.position = new Vector3(x, y, z);
        }
    }
}
