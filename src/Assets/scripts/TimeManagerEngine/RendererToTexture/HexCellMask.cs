/*
 * Holds the integer constants the hex grid shares: cell types, the direction order of a cell's
 * neighbour list, and the decimal digit weight each direction adds to a tile mask.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class HexCellType
	{
		public const int kCell_Grass = 0;

		public const int kCell_Road = 1;

		public const int kCell_Water = 2;

		public const int kCell_Ground = 3;

		public const int kCellTypesNum = 4;
	}

	public class HexCellNeighbour
	{
		/// <summary>
		/// This order matches the list built by HexCell.CalculateNeighbourCells, where Up is row +
		/// 1 and Down is row - 1.
		/// </summary>
		public static int kNeighbour_Up = 0;

		public static int kNeighbour_RightUp = 1;

		public static int kNeighbour_RightDown = 2;

		public static int kNeighbour_Down = 3;

		public static int kNeighbour_LeftDown = 4;

		public static int kNeighbour_LeftUp = 5;

		public static int kNeighbourNum = 6;
	}

	public class HexCellTileIndex
	{
		public static int kIndex_Up;

		public static int kIndex_RightUp;

		public static int kIndex_RightDown;

		public static int kIndex_Down;

		public static int kIndex_LeftDown;

		public static int kIndex_LeftUp;

		public static System.Collections.Generic.List<int> IndicesWithMultipleSprites;

		/// <summary>
		/// Powers of ten give each direction its own digit, so a mask printed with six digits reads
		/// LeftUp to Up from left to right.
		/// </summary>
		static HexCellTileIndex()
		{
			kIndex_Up = 1;
			kIndex_RightUp = 10;
			kIndex_RightDown = 100;
			kIndex_Down = 1000;
			kIndex_LeftDown = 10000;
			kIndex_LeftUp = 100000;
			IndicesWithMultipleSprites = new System.Collections.Generic.List<int>();
			// By the weights above, 11011 means Up, RightUp, Down and LeftDown differ.
			IndicesWithMultipleSprites.Add(11011);
			IndicesWithMultipleSprites.Add(101101);
			IndicesWithMultipleSprites.Add(110110);
		}
	}

	public class HexGridData
	{
	}
}
