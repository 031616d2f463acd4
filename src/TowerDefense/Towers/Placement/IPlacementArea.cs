/*
 * Contract for a grid-based tower placement area. It converts between world and grid positions,
 * tests a footprint with Fits, and marks it with Occupy or Clear. It also reaches the bullet,
 * energy and freeze components and effects of each cell. Further members report free attack
 * positions, purchasable and destroyed cells, and whether the area is the opponent's.
 */
using UnityEngine;
using Core.Utilities;
using ActionGameFramework.Health;
using TeldeVio;

namespace TowerDefense.Towers.Placement
{
	public interface IPlacementArea
	{
		Transform			transform { get; }

		IntVector2	getdimsize();
		IntVector2 getFreePos(int xdim, int ydim, bool forceGet = false);
		BulletUICtl GetBulletUICtl(int x, int y);
		EnergyUICtl GetEnergyUICtl(int x, int y);
		FreezeBreath GetFreezeBreath(int x, int y);
		bool isFreeAtackPos(int x, int y);
		bool hasFreeAttackPos();
		bool isWaitBuyGrid(int x, int y);
		void startCoinGenMode();
		bool buyWaitBuyGrid( int x, int y );
		bool SetDestroyedGrid( int x, int y );
		bool SetComboGrid( int x, int y );
		void setTowerPosHealth(int ix, float health);
		void PlayEnergyEffect(int x, int y, bool play = true);
		/// <summary>
		/// Column-only form, for the GemBattle board's single attack row.
		/// </summary>
		void PlayEnergyEffect(int x, bool play);
		void PlayFreezeBreathEffect(int x, int y, bool play = true);
		IntVector2 WorldToGrid( Vector3 worldPosition, IntVector2 sizeOffset );
		Vector3 GridToWorld( IntVector2 gridPosition, IntVector2 sizeOffset );
		bool isOpponent();
		TowerFitStatus Fits( IntVector2 gridPos, IntVector2 size );
		void Occupy( IntVector2 gridPos, IntVector2 size );
		void Clear( IntVector2 gridPos, IntVector2 size );
	}

	/// <summary>
	/// Outcome of Fits: only Fits, value zero, is a success, while the other two report a collision
	/// or out-of-bounds footprint.
	/// </summary>
	public enum TowerFitStatus
	{
		Fits = 0,
		Overlaps,
		OutOfBounds
	}
}
