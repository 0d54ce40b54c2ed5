/*
 * One cell of a hexagonal tile grid that picks an edge-aware sprite. Each cell caches its six
 * neighbours from HexGrid; when its type changes it builds a six-digit mask of which neighbours
 * differ, maps type and mask to a sprite name, and if the mask changed asks its neighbours to
 * recompute theirs, which can ripple outward. CalculateNeighbourCells must run before any type
 * change, since the update indexes the neighbour list by direction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class HexCell : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private tk2dBaseSprite spriteTile;

		[UnityEngine.HideInInspector]
		public int row;

		[UnityEngine.HideInInspector]
		public int column;

		private int cellTileIndex;

		private int cellType;

		private System.Collections.Generic.List<HexCell> neighbourCells = new System.Collections.Generic.List<HexCell>();

		public int CellTileIndex
		{
			get
			{
				return cellTileIndex;
			}
			set
			{
				// Setting the index directly redraws the tile without recomputing it from
				// neighbours.
				cellTileIndex = value;
				SetCellTile();
			}
		}

		public int CellType
		{
			get
			{
				return cellType;
			}
			set
			{
				cellType = value;
			}
		}

		public System.Collections.Generic.List<HexCell> NeighbourCells
		{
			get
			{
				return neighbourCells;
			}
		}

		/// <summary>
		/// Adds cells in HexCellNeighbour order (Up, RightUp, RightDown, Down, LeftDown, LeftUp)
		/// and adds null for off-grid positions, so one call always yields six entries; another
		/// call appends six more and only the first six are read.
		/// </summary>
		public void CalculateNeighbourCells()
		{
			neighbourCells.Add(wqLocalSingletonBehaviour<HexGrid>.I.GetCellByIndex(row + 1, column));
			neighbourCells.Add(wqLocalSingletonBehaviour<HexGrid>.I.GetCellByIndex(row, column + 1));
			neighbourCells.Add(wqLocalSingletonBehaviour<HexGrid>.I.GetCellByIndex(row - 1, column + 1));
			neighbourCells.Add(wqLocalSingletonBehaviour<HexGrid>.I.GetCellByIndex(row - 1, column));
			neighbourCells.Add(wqLocalSingletonBehaviour<HexGrid>.I.GetCellByIndex(row, column - 1));
			neighbourCells.Add(wqLocalSingletonBehaviour<HexGrid>.I.GetCellByIndex(row + 1, column - 1));
		}

		public void SetCellType(int val)
		{
			cellType = val;
			UpdateCellTile();
		}

		/// <summary>
		/// excludeNeighbour is the cell that triggered this update, skipped so it is not asked to
		/// recompute straight back.
		/// </summary>
		private void UpdateCellTile(HexCell excludeNeighbour = null)
		{
			int prevTileIndex = cellTileIndex;
			int currTileIndex = 0;
			// Each differing neighbour sets one decimal digit, and null off-grid neighbours count
			// as matching; e.g. only Up and Down differing gives 1 + 1000 = 1001.
			if (neighbourCells[HexCellNeighbour.kNeighbour_Up] != null && neighbourCells[HexCellNeighbour.kNeighbour_Up].CellType != CellType)
			{
				currTileIndex += HexCellTileIndex.kIndex_Up;
			}
			if (neighbourCells[HexCellNeighbour.kNeighbour_RightUp] != null && neighbourCells[HexCellNeighbour.kNeighbour_RightUp].CellType != CellType)
			{
				currTileIndex += HexCellTileIndex.kIndex_RightUp;
			}
			if (neighbourCells[HexCellNeighbour.kNeighbour_RightDown] != null && neighbourCells[HexCellNeighbour.kNeighbour_RightDown].CellType != CellType)
			{
				currTileIndex += HexCellTileIndex.kIndex_RightDown;
			}
			if (neighbourCells[HexCellNeighbour.kNeighbour_Down] != null && neighbourCells[HexCellNeighbour.kNeighbour_Down].CellType != CellType)
			{
				currTileIndex += HexCellTileIndex.kIndex_Down;
			}
			if (neighbourCells[HexCellNeighbour.kNeighbour_LeftDown] != null && neighbourCells[HexCellNeighbour.kNeighbour_LeftDown].CellType != CellType)
			{
				currTileIndex += HexCellTileIndex.kIndex_LeftDown;
			}
			if (neighbourCells[HexCellNeighbour.kNeighbour_LeftUp] != null && neighbourCells[HexCellNeighbour.kNeighbour_LeftUp].CellType != CellType)
			{
				currTileIndex += HexCellTileIndex.kIndex_LeftUp;
			}
			cellTileIndex = currTileIndex;
			SetCellTile();
			// Only a changed mask spreads to neighbours, which is what ends the ripple.
			if (currTileIndex != prevTileIndex)
			{
				foreach (HexCell neighbour in neighbourCells)
				{
					if (neighbour != null && neighbour != excludeNeighbour)
					{
						neighbour.UpdateCellTile(this);
					}
				}
			}
		}

		private void SetCellTile()
		{
			string spriteName = string.Empty;
			// Grass and any unlisted type leave the name empty, which hides the tile; a road cell
			// with mask 1001 becomes "road001001".
			switch (cellType)
			{
			case HexCellType.kCell_Road:
				spriteName = "road" + cellTileIndex.ToString("D6");
				break;
			case HexCellType.kCell_Water:
				spriteName = "water" + cellTileIndex.ToString("D6");
				break;
			case HexCellType.kCell_Ground:
				spriteName = "ground" + cellTileIndex.ToString("D6");
				break;
			}
			SetCellTileSprite(spriteName);
		}

		private void SetCellTileSprite(string spriteName)
		{
			if (!string.IsNullOrEmpty(spriteName))
			{
				spriteTile.GetComponent<UnityEngine.Renderer>().enabled = true;
				int spriteId = -1;
				// If an adjacent cell already shows this exact sprite, the "_2" variant is tried
				// so neighbours don't repeat; a missing variant (-1) falls back to the base name.
				int foundSpriteId = spriteTile.Collection.GetSpriteIdByName(spriteName, -1);
				if (LinqExtensions.Any(neighbourCells, (HexCell a) => a != null && a.spriteTile != null && a.spriteTile.spriteId == foundSpriteId))
				{
					string alterSpriteName = spriteName + "_2";
					spriteId = spriteTile.Collection.GetSpriteIdByName(alterSpriteName, -1);
				}
				if (spriteId != -1)
				{
					spriteTile.SetSprite(spriteId);
				}
				else
				{
					spriteTile.SetSprite(spriteName);
				}
			}
			else
			{
				spriteTile.GetComponent<UnityEngine.Renderer>().enabled = false;
			}
		}
	}
}
