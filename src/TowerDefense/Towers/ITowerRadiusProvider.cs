/*
 * Exposes a tower's effect radius, an effect color and a Targetter.
 */
using UnityEngine;
using TowerDefense.Targetting;

namespace TowerDefense.Towers
{
	public interface ITowerRadiusProvider
	{
		float		effectRadius { get; }
		Color		effectColor { get; }
		Targetter	targetter { get; }
	}
}
