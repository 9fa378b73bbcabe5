/*
 * Shows a centred overlay with the death sound, drops all event listeners, waits five seconds and
 * reloads the current scene. The empty Update replaces the base scrolling, so it stays put.
 */
using Framework;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Piranha
{
	
	public class Loser:AbstractScreenInvader
	{
		// Use this for initialization
		public override void Start ()
		{
			PlaySound ();

			transform.parent = GameObject.FindGameObjectWithTag("ScreenInvaders").transform;

			transform.position = new Vector3 (Util.GetCameraRectWorldPosition (Camera.main).xMin +  (Util.GetCameraRectWorldPosition (Camera.main).xMax - Util.GetCameraRectWorldPosition (Camera.main).xMin)/2, Util.GetCameraRectWorldPosition (Camera.main).yMin +  (Util.GetCameraRectWorldPosition (Camera.main).yMax - Util.GetCameraRectWorldPosition (Camera.main).yMin)/2, transform.position.z);

			StartCoroutine (EndGame ());
		}

		// Update is called once per frame
		public override void Update ()
		{

		}

		IEnumerator EndGame ()
		{
			// Listeners are cleared before the wait, not after it.
			GameManager.Events.ClearListeners ();

			yield return new WaitForSeconds (5f);

			// Reloads the same scene index, restarting the game.
			Application.LoadLevel(Application.loadedLevel);
		}

		protected override void PlaySound ()
		{
			AudioReference.PlayDead(transform.position);
		}
	}
}
