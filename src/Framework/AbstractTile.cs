/*
 * Base tile component that stores its grid coordinates and serialized tile type. On Start it
 * reparents itself under the object tagged "TileContainer", and ExecuteInEditMode makes that
 * happen in the editor too.
 */
using UnityEngine;

namespace Framework
{
	[ExecuteInEditMode]
	public abstract class AbstractTile : MonoBehaviour
	{
		[SerializeField]
		protected Tiles.TilesEnum tileType;

		protected bool isMoving;

		protected bool isTileOccupiedByUnit;

		private int positionOnGridX;

		private int positionOnGridY;

		#region Unity

		private Vector2 originalColliderSize;

		#endregion

		private void Start()
		{
			// Requires an object tagged "TileContainer" in the scene; FindGameObjectWithTag
			// returns null when none exists, and reading transform on null throws.
			this.transform.parent = GameObject.FindGameObjectWithTag("TileContainer").transform;
		}

		#region Grid

		public void SetPositionOnGridXY(int positionX, int positionY)
		{
			this.SetPositionOnGridXY(positionX, positionY, false);
		}

		public void SetPositionOnGridXY(int positionX, int positionY, bool isScalingRequired)
		{
			this.positionOnGridX = positionX;
			this.positionOnGridY = positionY;
		}

		public int GetPositionOnGridX()
		{
			return this.positionOnGridX;
		}

		public int GetPositionOnGridY()
		{
			return this.positionOnGridY;
		}

		#endregion

		#region Unit

		public void SetIsMoving(bool isMoving)
		{
			this.isMoving = isMoving;
		}

		public void CheckIfMoveIsValid(AbstractTile destinationTile)
		{
			this.SetIsMoving(false);
		}

		#endregion

		#region mgmt

		/// <summary>
		/// Virtual, so a subclass can report a type other than the serialized field.
		/// </summary>
		public virtual Tiles.TilesEnum GetTileType()
		{
			return this.tileType;
		}

		#endregion
	}
}
