/*
 * Component holding tile-selection input state and an input mode of attack, build or none; it has
 * no methods.
 */
using UnityEngine;

namespace Framework
{
	public class TileInput : MonoBehaviour
	{
		public enum InputMode
		{
			ATTACK,
			BUILD,
            NO_INPUT
		}

		public GameObject blueSquare;
		private AbstractTile tileSelected;
		private Vector2 lastInputPosition;
		private bool resetSelection;
		private bool isDragging;
		private InputMode currentInputMode;
	}
}
