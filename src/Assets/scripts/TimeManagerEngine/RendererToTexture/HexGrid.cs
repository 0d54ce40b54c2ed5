/*
 * Holds a rows-by-columns grid of HexCell objects as a singleton and answers index lookups for
 * cells building their neighbour lists. ClearAll resets every cell to grass with tile 0, and
 * RemoveGrid destroys the cell objects under this transform and moves it to z = 900.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class HexGrid : wqLocalSingletonBehaviour<HexGrid>
	{
		[UnityEngine.SerializeField]
		private HexCell cellPrefab;

		[UnityEngine.SerializeField]
		private int rowsCount = 34;

		[UnityEngine.SerializeField]
		private int columnsCount = 45;

		[UnityEngine.SerializeField]
		private UnityEngine.Vector3 rowsOffset = new UnityEngine.Vector3(18f, 78f, 0f);

		[UnityEngine.SerializeField]
		private UnityEngine.Vector3 columnsOffset = new UnityEngine.Vector3(76f, 24f, 0f);

		/// <summary>
		/// Indexed as cells[row][column]; the loops here expect it to be filled to rowsCount by
		/// columnsCount.
		/// </summary>
		private System.Collections.Generic.List<System.Collections.Generic.List<HexCell>> cells = new System.Collections.Generic.List<System.Collections.Generic.List<HexCell>>();

		private int i;

		private int j;

		public void BuildGrid()
		{
		}

		private void CalculateNeighbours()
		{
			for (i = 0; i < rowsCount; i++)
			{
				for (j = 0; j < columnsCount; j++)
				{
					cells[i][j].CalculateNeighbourCells();
				}
			}
		}

		public HexCell GetCellByIndex(int row, int column)
		{
			// Out-of-range indices return null, which neighbour masks treat as a matching edge.
			if (row >= 0 && row < rowsCount && column >= 0 && column < columnsCount)
			{
				return cells[row][column];
			}
			return null;
		}

		public void RemoveGrid()
		{
			HexCell[] allCells = gameObject.GetComponentsInChildren<HexCell>();
			for (i = 0; i < allCells.Length; i++)
			{
				UnityEngine.Object.DestroyImmediate(allCells[i].gameObject);
			}
			transform.position = new UnityEngine.Vector3(0f, 0f, 900f);
		}

		public void ClearAll()
		{
			// An empty list means no grid has been built, so there is nothing to reset.
			if (cells.Count <= 0)
			{
				return;
			}
			for (i = 0; i < rowsCount; i++)
			{
				for (j = 0; j < columnsCount; j++)
				{
					cells[i][j].CellType = HexCellType.kCell_Grass;
					// Through the setter this redraws each cell; grass gives an empty sprite name,
					// so every tile's renderer is turned off.
					cells[i][j].CellTileIndex = 0;
				}
			}
		}
	}
}
