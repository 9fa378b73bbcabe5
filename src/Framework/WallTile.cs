/*
 * Tile subclass with no members of its own, used for all eight wall prefab slots in Tiles.
 */
using UnityEngine;

namespace Framework
{
	public class WallTile : AbstractTile
	{
	}
}
