/*
 * Maps tile type codes to prefab references assigned in the inspector. The enum overload casts to
 * int and uses the integer overload. The integer overload matches the integer codes that
 * SerializedTile stores.
 */
using UnityEngine;

namespace Framework
{
	public class Tiles : MonoBehaviour
	{
		/// <summary>
		/// The numeric values are what saved levels store, so renumbering or reordering these
		/// changes which prefab an existing level loads.
		/// </summary>
		public enum TilesEnum
		{ 
			BASE_TILE = 0,
			SPAWN = 1,
			SLOW = 2,
			BLOCK = 3,
            LEFT_WALL = 4,
			RIGHT_WALL = 5,
			TOP_WALL = 6,
			BOTTOM_WALL = 7,
			BOTTOM_LEFT_WALL = 8,
			BOTTOM_RIGHT_WALL = 9,
			TOP_LEFT_WALL = 10,
			TOP_RIGHT_WALL = 11,
			DAMAGE = 12,
		}

		public BaseTile baseTilePrefab;

		public SpawnTile spawnPrefab;

		public SlowTile slowPrefab;

		public BlockTile blockPrefab;

        public WallTile leftWallPrefab;
		public WallTile rightWallPrefab;
		public WallTile bottomWallPrefab;
		public WallTile topWallPrefab;
		
		public WallTile bottomLeftWallPrefab;
		public WallTile bottomRightWallPrefab;
		public WallTile topLeftWallPrefab;
		public WallTile topRightWallPrefab;

        public DamageTile damagePrefab;

        public AbstractTile GetTilesPrefab(TilesEnum tile)
		{
			return this.GetTilesPrefab((int)tile);
		}

		public AbstractTile GetTilesPrefab(int number)
		{
            // Cases are matched by numeric value, so their order here differs from the enum
            // without effect; a case whose prefab field is unassigned returns null.
            switch (number)
			{
				case (int)TilesEnum.BASE_TILE :
                    return this.baseTilePrefab;
                case (int)TilesEnum.SPAWN:
                    return this.spawnPrefab;
                case (int)TilesEnum.SLOW:
                    return this.slowPrefab;
                case (int)TilesEnum.BLOCK:
                    return this.blockPrefab;
                case (int)TilesEnum.LEFT_WALL:
                    return this.leftWallPrefab;
				case (int)TilesEnum.RIGHT_WALL:
					return this.rightWallPrefab;
				case (int)TilesEnum.BOTTOM_WALL:
					return this.bottomWallPrefab;
				case (int)TilesEnum.TOP_WALL:
					return this.topWallPrefab;
				case (int)TilesEnum.BOTTOM_LEFT_WALL:
					return this.bottomLeftWallPrefab;
				case (int)TilesEnum.BOTTOM_RIGHT_WALL:
					return this.bottomRightWallPrefab;
				case (int)TilesEnum.TOP_LEFT_WALL:
					return this.topLeftWallPrefab;
				case (int)TilesEnum.TOP_RIGHT_WALL:
					return this.topRightWallPrefab;
                case (int)TilesEnum.DAMAGE:
                    return this.damagePrefab;
                // An unknown code, e.g. 13, is logged and falls back to the base tile prefab
                // instead of returning null.
                default:
                    Util.LogError("Load Level trying to Instantiate a non-existing tile type, returning base tile : " + number);
                    return this.baseTilePrefab;
			}
		}
	}
}
