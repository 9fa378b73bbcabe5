/*
 * Generator that defines chances of moving from a weak, normal or strong tier to each tier; each
 * row of three sums to 1.0. Start does nothing, and Generate returns null for any progression.
 */
using UnityEngine;

namespace Framework
{
	[ExecuteInEditMode]
    public class EnemyGenerator : AbstractGenerator
    {

		public const double WEAK_TO_WEAK_CHANCE = 0.7f;
		public const double WEAK_TO_NORMAL_CHANCE = 0.2f;
		public const double WEAK_TO_STRONG_CHANCE = 0.1f;

		public const float NORMAL_TO_WEAK_CHANCE = 0.2f;
		public const float NORMAL_TO_NORMAL_CHANCE = 0.6f;
		public const float NORMAL_TO_STRONG_CHANCE = 0.2f;

		public const float STRONG_TO_WEAK_CHANCE = 0.1f;
		public const float STRONG_TO_NORMAL_CHANCE = 0.2f;
		public const float STRONG_TO_STRONG_CHANCE = 0.7f;

		public override void Start()
		{
		}

		public override GameObject Generate(int progression)
		{
			return null;
		}
    }
}
