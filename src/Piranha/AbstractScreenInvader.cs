/*
 * Base for screen overlays. On Start each plays its sound and moves just past the right edge of
 * the camera view, then slides left each frame at 0.1 × game speed until no camera renders it,
 * which destroys it.
 */
using Framework;
using UnityEngine;

namespace Piranha
{
	public abstract class AbstractScreenInvader:MonoBehaviour
	{
		public SpriteRenderer spriteEdgeStartReference, spriteEdgeEndReference;

		public virtual void Start()
		{
			PlaySound ();

			// Adding the sprite width to the view's right edge makes it start fully offscreen.
			transform.position = new Vector3 (Util.GetCameraRectWorldPosition (Camera.main).xMax + spriteEdgeStartReference.bounds.size.x, transform.position.y, transform.position.z);
		}

		public virtual void Update()
		{
			float newLocalPositionX = transform.localPosition.x - 0.1f*PiranhaGameManager.GameFlowController.GameSpeed;
			transform.localPosition = new Vector3 (newLocalPositionX, transform.localPosition.y, transform.localPosition.z);
		}

		void OnBecameInvisible()
		{
			// Unity calls this once no camera renders the object.
			DestroyObject (gameObject);
		}

		protected abstract void PlaySound();
	}
}
