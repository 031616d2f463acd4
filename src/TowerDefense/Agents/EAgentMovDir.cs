/*
 * Four axis directions along X and Z, with Start and End at either end.
 */
namespace TowerDefense.Agents
{
	public enum EAgentMovDir
	{
		Start = 0,
		XPositive = 1,
		XNegative = 2,
		ZPositive = 3,
		ZNegative = 4,
		End = 5
	}
}
