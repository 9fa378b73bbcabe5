/*
 * Component holding one tile type chosen in the inspector, with no behaviour.
 */
using UnityEngine;

namespace Framework
{
	public class TilesPlacer : MonoBehaviour
	{
		public Tiles.TilesEnum tileTypes;
	}
}
