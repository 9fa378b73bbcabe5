/*
 * The overlay spawned every tenth guppy. It plays one of two speed-up sounds at random, starts
 * centred just below the view and rises at 0.05 × game speed per frame.
 */
using Framework;
using UnityEngine;

namespace Piranha
{
	public class SpeedUp:AbstractScreenInvader
	{
		protected override void PlaySound ()
		{
			// Gives 0 or 1, an even choice between the two sounds.
			int result = Random.Range(0, 2);
			if (result == 0)
				AudioReference.PlaySpeedUp (transform.position);
			else 
				AudioReference.PlaySpeedUp_2 (transform.position);
		}

		// Use this for initialization
		public override void Start ()
		{
			PlaySound ();

			// Needs an object tagged "ScreenInvaders" to parent under.
			transform.parent = GameObject.FindGameObjectWithTag("ScreenInvaders").transform;

			// Subtracting the sprite height starts it fully below the bottom edge.
			transform.position = new Vector3 (Util.GetCameraRectWorldPosition (Camera.main).xMin +  (Util.GetCameraRectWorldPosition (Camera.main).xMax - Util.GetCameraRectWorldPosition (Camera.main).xMin)/2, Util.GetCameraRectWorldPosition (Camera.main).yMin - spriteEdgeStartReference.bounds.size.y, transform.position.z);
		}

		// Update is called once per frame
		public override void Update ()
		{
			// Example: GameSpeed 3 rises 0.15 each frame, so it speeds up with the game.
			float newLocalPositionY = transform.localPosition.y + 0.05f*PiranhaGameManager.GameFlowController.GameSpeed;
			transform.localPosition = new Vector3 (transform.localPosition.x, newLocalPositionY, transform.localPosition.z);
		}
	}
}
