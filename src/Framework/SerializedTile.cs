/*
 * Plain serializable record of one tile: its type as the integer value of Tiles.TilesEnum, plus
 * its grid X and Y. The public fields and parameterless constructor let XmlSerializer read and
 * write it inside SerializedTileContainer.
 */
using System;

namespace Framework
{
	[Serializable]
	public class SerializedTile
	{
        public int tileType;
        public int posX;
        public int posY;

		public SerializedTile()
        {
		}

		public SerializedTile(int tileType, int posX, int posY)
        {
            this.tileType = tileType;
            this.posX = posX;
            this.posY = posY;
		}
        
        public int GetTileType()
        {
            return this.tileType;
        }

        public void SetTileType(int tileType)
        {
            this.tileType = tileType;
        }

        public int GetPosX()
        {
            return this.posX;
        }

        public int GetPosY()
        {
            return this.posY;
        }

        public void SetPosX(int posX)
        {
            this.posX = posX;
        }

        public void SetPosY(int posY)
        {
            this.posY = posY;
        }
	}
}
