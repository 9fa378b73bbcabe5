/*
 * Spawns the countdown overlay on each level start and, on request, a random overlay from the
 * configured list parented under this object.
 */
using Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Piranha
{
	public class ScreenInvadersController:MonoBehaviour
	{
		public AbstractScreenInvader[] screenInvaders;
		public AbstractScreenInvader readySetSwim;

		// Use this for initialization
		public void Start ()
		{
			GameManager.Events.AddListener (this, EventsManager.Events.OnLevelStart);
		}

		public void OnLevelStart ()
		{
			Instantiate (readySetSwim);
		}

		public void Invade ()
		{
			// The exclusive upper bound reaches every element; screenInvaders must be non-empty.
			var awesomeScreenInvader = ((AbstractScreenInvader) Instantiate(screenInvaders[Random.Range(0, screenInvaders.Length)]));
			awesomeScreenInvader.transform.parent = transform;
		}

	}
}
