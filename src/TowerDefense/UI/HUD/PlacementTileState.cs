/*
 * Marks a placement tile as Filled or Empty.
 */
using UnityEngine;
using Core.Utilities;

namespace TowerDefense.UI.HUD
{
	public enum PlacementTileState
	{
		Filled,
		Empty
	}
}
