/*
 * Generate picks a random entry from tilesEnum, looks up its prefab through tiles, and
 * instantiates it at this object's position and rotation. A null or empty array logs an error and
 * returns null.
 */
using UnityEngine;

namespace Framework
{
	[ExecuteInEditMode]
	public class TrapGenerator : AbstractGenerator
	{
		public Tiles.TilesEnum[] tilesEnum;

		public Tiles tiles;

		public override void Start()
		{
		}

		public override GameObject Generate(int progression)
		{
			// Spawns a trap.
			if (this.tilesEnum != null && this.tilesEnum.Length > 0)
			{
				// The integer Range excludes its maximum, so x runs from 0 to Length - 1.
				int x = Random.Range(0, this.tilesEnum.Length);
				AbstractTile tile = (AbstractTile)Instantiate(this.tiles.GetTilesPrefab(this.tilesEnum[x]), transform.position, transform.rotation);
				return tile.gameObject;
			}

			Util.LogError("Please populate the traps array");
			return null;
		}
	}
}
