/*
 * Pointer with its ray, optional raycast and waveline hits, and over-UI/waveline flags.
 */
using UnityEngine;
using Core.Input;

namespace TowerDefense.UI.HUD
{
	public struct UIPointer
	{
		public PointerInfo					pointer;
		public Ray							ray;
		public RaycastHit?					raycast;
		public RaycastHit?					wavelineHit;
		public bool							overUI;
		public bool							overWaveLine;
	}
}
