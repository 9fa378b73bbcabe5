/*
 * Tile subclass with no members of its own, used as the type of the spawn prefab.
 */
using UnityEngine;

namespace Framework
{
	public class SpawnTile : AbstractTile
	{
	}
}
