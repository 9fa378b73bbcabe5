/*
 * The level-start countdown overlay, centred on the camera. It plays its sound with the sprite
 * hidden, then swaps sprites one second apart, plays a last sound and destroys itself after four
 * seconds. The empty Update stops the base scrolling, and because it destroys itself it does not
 * rely on leaving view.
 */
using Framework;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Piranha
{
		
	public class ReadySetSwim:AbstractScreenInvader
	{
		public Sprite set, swimOrDie;

		// Use this for initialization
		public override void Start ()
		{
			// disable sprite at first then play first frame
			GetComponent<SpriteRenderer>().enabled = false;

			transform.parent = GameObject.FindGameObjectWithTag("ScreenInvaders").transform;

			transform.position = new Vector3 (Util.GetCameraRectWorldPosition (Camera.main).xMin +  (Util.GetCameraRectWorldPosition (Camera.main).xMax - Util.GetCameraRectWorldPosition (Camera.main).xMin)/2, Util.GetCameraRectWorldPosition (Camera.main).yMin +  (Util.GetCameraRectWorldPosition (Camera.main).yMax - Util.GetCameraRectWorldPosition (Camera.main).yMin)/2, transform.position.z);

			StartCoroutine (ShowNextSprite ());
		}

		// Update is called once per frame
		public override void Update ()
		{
		}

		IEnumerator ShowNextSprite ()
		{
			PlaySound();

			yield return new WaitForSeconds (1.0f);

			// The first shown sprite is the one set on the renderer beforehand; set and swimOrDie
			// follow.
			GetComponent<SpriteRenderer>().enabled = true;

			yield return new WaitForSeconds (1.0f);
			GetComponent<SpriteRenderer>().sprite = set;

			yield return new WaitForSeconds (1.0f);
			GetComponent<SpriteRenderer>().sprite = swimOrDie;

			yield return new WaitForSeconds (1.0f);
			AudioReference.PlayFreshMeat (transform.position);

			// Destroyed explicitly, since a centred overlay would not become invisible.
			Destroy(gameObject);
		}

		protected override void PlaySound ()
		{
			AudioReference.PlayReadySetSwim (transform.position);
		}
	}
}
