// Stand-in for the Unity engine: blank sprites and renderers with bounds, the animator and
// particle systems. Nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a size.</summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        public Sprite(float width, float height)
        {
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        [System.NonSerialized] Material ownMaterial;
        [System.NonSerialized] bool seen;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        /// <summary>
        /// Sends OnBecameInvisible once when an enabled renderer that was inside the main
        /// camera's view leaves it.
        /// </summary>
        internal static void CheckVisibility()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            Vector3 viewMin = camera.ViewportToWorldPoint(Vector3.zero);
            Vector3 viewMax = camera.ViewportToWorldPoint(new Vector3(1, 1));
            foreach (Renderer renderer in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Renderer>()).ToList())
            {
                bool inside = renderer.enabled && !renderer.destroyed && renderer.bounds.Overlaps2D(viewMin, viewMax);
                if (renderer.seen && !inside && renderer.enabled)
                {
                    renderer.gameObject.SendMessage("OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                }
                renderer.seen = inside;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's size times the absolute scale, centred on the position.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y), 0));
            }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;

        /// <summary>The name of the last trigger set.</summary>
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
