/*
 * Tile subclass marked with IBlocksPath, with no members of its own.
 */
using UnityEngine;

namespace Framework
{
	public class BlockTile : AbstractTile, IBlocksPath
	{
	}
}
