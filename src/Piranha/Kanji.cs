using Framework;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Piranha
{
	public class Kanji:AbstractScreenInvader
	{
		public Sprite[] kanjis;

		Transform giantPiranha;
		bool attackGiantPiranha = false;

		// Use this for initialization
		public override void Start ()
		{
			// Requires an object tagged "GiantPiranha" in the scene.
			giantPiranha = GameObject.FindGameObjectWithTag ("GiantPiranha").transform;

			PlaySound ();

			// kanjis must be non-empty; the exclusive upper bound reaches every index.
			GetComponent<SpriteRenderer>().sprite = kanjis[Random.Range(0, kanjis.Length)];

			transform.parent = GameObject.FindGameObjectWithTag("ScreenInvaders").transform;

			// Centre of the camera rect plus up to ±4 on each axis; a rect from x -8 to 8 centres
			// at 0.
			transform.position = new Vector3 (Util.GetCameraRectWorldPosition (Camera.main).xMin +  (Util.GetCameraRectWorldPosition (Camera.main).xMax - Util.GetCameraRectWorldPosition (Camera.main).xMin)/2 + Random.Range(-4f, 4f), Util.GetCameraRectWorldPosition (Camera.main).yMin +  (Util.GetCameraRectWorldPosition (Camera.main).yMax - Util.GetCameraRectWorldPosition (Camera.main).yMin)/2 + Random.Range(-4f, 4f), transform.position.z);

			// Does not call the base Start, so it neither starts off the right edge nor scrolls.
			StartCoroutine (AttackGiantPiranha ());
		}

		// Update is called once per frame
		public override void Update ()
		{
			if (attackGiantPiranha)
				transform.position = Vector2.Lerp (transform.position, giantPiranha.position, Time.deltaTime*PiranhaGameManager.GameFlowController.GameSpeed);
		}

		IEnumerator AttackGiantPiranha ()
		{
			yield return new WaitForSeconds (1f);
			attackGiantPiranha = true;
		}

		public void OnTriggerEnter2D (Collider2D col)
		{
			if (col.GetComponent<GiantPiranha>())
			{
				col.GetComponent<GiantPiranha>().KanjiStrike();
				// A glyph strikes once; the giant steps back and would otherwise be reached again.
				GetComponent<Collider2D>().enabled = false;
				StartCoroutine (PlaySounds ());
			}
		}

		IEnumerator PlaySounds ()
		{
			AudioReference.PlayPouf (transform.position);

			yield return new WaitForSeconds (0.5f);

			AudioReference.PlayItai (transform.position);
			// Destroyed only after the second sound, half a second after the hit.
			Destroy (gameObject);
		}

		protected override void PlaySound ()
		{
			AudioReference.PlayYatta(transform.position);
		}
	}
}
