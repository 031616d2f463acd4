/*
 * Fires an attack GameObject at one Targetable from one firing point or several, or at a target
 * list limited by maxAttack, which defaults to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using ActionGameFramework.Health;

namespace TowerDefense.Towers
{
	public interface ILauncher
	{
		void		Launch( Targetable enemy, GameObject attack, Transform firingPoint, int idx = 0 );
		void		Launch( Targetable enemy, GameObject attack, Transform[] firingPoints );
		void		Launch( List<Targetable> enemies, GameObject attack, Transform[] firingPoints, int maxAttack = 1 );
	}
}
