/*
 * Serializable boss spawn record of time, speed, hp, gold and waveline values.
 */
namespace TowerDefense.Level
{
	[System.Serializable]
	public struct BossSpawnData
	{
		public float			time;
		public float			speed;
		public float			hp;
		public int				gold;
		public int				waveline;
	}
}
