/*
 * Tile subclass with no members of its own, used as the type of the base tile prefab.
 */
using UnityEngine;

namespace Framework
{
	public class BaseTile : AbstractTile
	{
	}
}
