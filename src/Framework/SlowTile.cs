/*
 * Tile carrying a slow amount, default 0.5, read through GetSlowAmount.
 */
using UnityEngine;

namespace Framework
{
	public class SlowTile : AbstractTile
	{
		public float slowAmount = 0.5f;

		public float GetSlowAmount()
		{
			return slowAmount;
		}
	}
}
