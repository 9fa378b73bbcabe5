/*
 * Counts eaten guppies from the distance-change notification. Every tenth guppy raises the game
 * speed by one and spawns a SpeedUp overlay. A rainbow pickup posts 1.5 × speed for two seconds
 * through a restartable coroutine. Other objects read GameSpeed through PiranhaGameManager.
 */
using Framework;
using System.Collections;
using UnityEngine;

namespace Piranha
{

	public class GameFlowController : MonoBehaviour 
	{
		public SpeedUp speedUp;

		public float startGameSpeed = 1f;

		public float GameSpeed {
			get;
			set;
		}
	
		int totalGuppyEaten, playerGuppyEaten;

		/// <summary>
		/// Zero means no rainbow boost is active; a positive value is the boosted speed.
		/// </summary>
		float tempGameSpeed = 0f;

		IEnumerator endRainbowRoutine;
		
		// Use this for initialization
		public void Start ()
		{
			GameSpeed = startGameSpeed;

			GameManager.Events.AddListener (this, EventsManager.Events.OnDistanceChange);
		}
		
		public void OnDistanceChange(ICanEatGuppy eater)
		{
			totalGuppyEaten++;
			if (eater is BabyPiranha)
			{
				playerGuppyEaten++;
			}

			// Fires on the 10th, 20th, 30th guppy, counting those eaten by any eater.
			if (totalGuppyEaten % 10 == 0)
			{
				IncreaseGameSpeed ();
				Instantiate (speedUp);
			}
		}

		public void IncreaseGameSpeed ()
		{
			GameSpeed++;
			// During an active rainbow boost the boosted speed is rebuilt from the new base and
			// posted; otherwise the base speed is posted.
			if (tempGameSpeed > 0)
			{
				tempGameSpeed = GameSpeed * 1.5f;
				GameManager.Events.PostNotification (tempGameSpeed, EventsManager.Events.OnSpeedChange);
			}
			else
			{
				GameManager.Events.PostNotification (GameSpeed, EventsManager.Events.OnSpeedChange);
			}

			AudioReference.AugmentMusicPitch ();
		}

		public void RainbowPickUp()
		{
			// Stops the pending end so a second pickup restarts the two-second window instead of
			// being cut short.
			if (tempGameSpeed > 0 && endRainbowRoutine != null)
			{
				StopCoroutine (endRainbowRoutine);
			}

			// Example: GameSpeed 3 is boosted to 4.5.
			tempGameSpeed = GameSpeed * 1.5f;

			GameManager.Events.PostNotification (tempGameSpeed, EventsManager.Events.OnSpeedChange);
			endRainbowRoutine = EndRainbow ();
			StartCoroutine (endRainbowRoutine);
		}

		public int GetGuppyEatenCount ()
		{
			// Only guppies eaten by BabyPiranha count here.
			return playerGuppyEaten;
		}

		IEnumerator EndRainbow()
		{
			yield return new WaitForSeconds (2f);
			// Clearing the boost makes later speed increases post the base speed again.
			tempGameSpeed = 0f;
			GameManager.Events.PostNotification (GameSpeed, EventsManager.Events.OnSpeedChange);
		}
	}
}
