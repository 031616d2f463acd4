/*
 * Tower feature kinds, with NULL at zero and END as the last value.
 */
namespace TowerDefense.Towers
{
	public enum EFeatureTower
	{
		NULL = 0,
		GrowUp = 1,
		CopyCat = 2,
		LightTower = 3,
		Skill_Fire = 4,
		Skill_Bomb = 5,
		END = 6
	}
}
