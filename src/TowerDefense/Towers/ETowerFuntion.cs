/*
 * Tower function kinds, bullet, energy and freeze, between NULL and END values.
 */
namespace TowerDefense.Towers
{
	public enum ETowerFuntion
	{
		NULL = 0,
		BULLET = 1,
		ENERGY = 2,
		FREEZE = 3,
		END = 4
	}
}
