/*
 * Counts its child Guppy components at start and decrements the count per eaten guppy, playing a
 * random chomp sound. When the last one is eaten and no GiantPiranha ate from the group, it asks
 * the screen invaders controller for an overlay.
 */
using Framework;
using UnityEngine;

namespace Piranha
{
	public class GuppyGroupController : MonoBehaviour
	{
		int guppiesNumber;

		bool playRandomScreenInvader = true;

		// Use this for initialization
		public void Start ()
		{
			guppiesNumber = GetComponentsInChildren<Guppy>().Length;
		}

		public void OnGuppyEaten (Component eater)
		{
			guppiesNumber--;

			// The integer upper bound is exclusive, so values 0 to 3 pick one of four sounds.
			int randomNumber = Random.Range(0, 4);
			if (randomNumber == 0)
				AudioReference.PlayChomp_1 (transform.position);
			else if (randomNumber == 1)
				AudioReference.PlayChomp_2 (transform.position);
			else if (randomNumber == 2)
				AudioReference.PlayChomp_3 (transform.position);
			else 
				AudioReference.PlayChomp_4 (transform.position);

			if (eater is GiantPiranha)
			{
				// Once a giant eats from this group, no overlay follows for it.
				playRandomScreenInvader = false;
			}

			if (guppiesNumber <= 0 && playRandomScreenInvader)
			{
				PiranhaGameManager.ScreenInvadersController.Invade ();
			}
		}
		

	}
}
