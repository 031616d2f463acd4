/*
 * Serializable struct holding an agent's float speed and hp values.
 */
using System;

namespace TowerDefense.Agents
{
	[Serializable]
	public struct AgentSetData
	{
		public float speed;
		public float hp;
	}
}
