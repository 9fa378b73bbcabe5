/*
 * Gives static access to two scene controllers, found by tag on first use and cached.
 */
using Framework;
using UnityEngine;

namespace Piranha
{
	public class PiranhaGameManager:GameManager
	{
		static GameFlowController gameFlowController;
		public static GameFlowController GameFlowController
		{
			get
			{
				// Unity's null check is also true for a destroyed object, so after a scene reload
				// the controller is looked up again.
				if (gameFlowController == null)
				{
					gameFlowController = GameObject.FindGameObjectWithTag("GameFlowController").GetComponent<GameFlowController>();
				}

				return gameFlowController;
			}
		}

		static ScreenInvadersController screenInvadersController;
		public static ScreenInvadersController ScreenInvadersController
		{
			get
			{
				if (screenInvadersController == null)
				{
					screenInvadersController = GameObject.FindGameObjectWithTag("ScreenInvaders").GetComponent<ScreenInvadersController>();
				}
				
				return screenInvadersController;
			}
		}

	}
}
