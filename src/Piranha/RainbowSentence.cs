/*
 * Shows a centred overlay that starts one sprite height below the view and rises each frame at
 * 0.05 × game speed, with the rainbow pickup sound. The base OnBecameInvisible destroys it.
 */
using Framework;
using UnityEngine;

namespace Piranha
{
	public class RainbowSentence:AbstractScreenInvader
	{
		// Use this for initialization
		public override void Start ()
		{
			PlaySound ();

			transform.parent = GameObject.FindGameObjectWithTag("ScreenInvaders").transform;

			// Subtracting the sprite height puts it fully below the bottom edge.
			transform.position = new Vector3 (Util.GetCameraRectWorldPosition (Camera.main).xMin +  (Util.GetCameraRectWorldPosition (Camera.main).xMax - Util.GetCameraRectWorldPosition (Camera.main).xMin)/2, Util.GetCameraRectWorldPosition (Camera.main).yMin - spriteEdgeStartReference.bounds.size.y, transform.position.z);
		}

		// Update is called once per frame
		public override void Update ()
		{
			// Per frame, not per second: GameSpeed 2 rises 0.1 each frame.
			float newLocalPositionY = transform.localPosition.y + 0.05f*PiranhaGameManager.GameFlowController.GameSpeed;
			transform.localPosition = new Vector3 (transform.localPosition.x, newLocalPositionY, transform.localPosition.z);
		}

		protected override void PlaySound ()
		{
			AudioReference.PlayRainbowPickup (transform.position);
		}
	}
}
