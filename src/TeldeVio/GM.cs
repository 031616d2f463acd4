/*
 * Holds debug shortcut handlers for a hidden panel. Each public OnClick method is a button hook
 * that grants currency, places a named tower at a chosen level, toggles random versus directed
 * merge mode, adds energy, or opens or closes the panel. Shared state lives in static GameConfig
 * flags, and the tower buttons pass their level to EndlessRandomTower.RandomPlaceTower.
 */
using System.Timers;
using DG.Tweening;
using TowerDefense.Level;
using TeldeVio;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;

using MoreMountains.NiceVibrations;

using Core.Utilities;
//此类用作快捷功能入口
namespace TeldeVio
{
	public class GM : MonoBehaviour
	{
		public GameObject GMPanel;

		public Text RandomText;
		public Toggle WoodToggle;
		public InputField WoodInput;
		public Toggle WaterToggle;
		public InputField WaterInput;
		public Toggle FireToggle;
		public InputField FireInput;

		public Toggle InfiniteSkillToggle;

		void Start()
		{
			GMPanel.SetActive(false);

			// Turning infinite skill on also grants 200 energy; turning it off only clears the
			// flag.
			InfiniteSkillToggle.onValueChanged.AddListener((select) =>
			{
				GameConfig.InfiniteSkill = select;
				if (select)
				{
					Singleton<EndlessUIStart>.instance.GuideEnergyUp(200);
				}
			});

			// Sets the toggle from the flag after the listener is attached. If this differs from
			// the toggle's current state, the listener fires and, when the flag is true, grants
			// energy.
			InfiniteSkillToggle.isOn = GameConfig.InfiniteSkill;
		}

		public void OnClick()
		{
			GMPanel.SetActive(true);

			// The label text mirrors GameConfig.CreateRandomTower, as in OnClick5.
			if (GameConfig.CreateRandomTower)
			{
				RandomText.text = "合成模式（随机）";
			}
			else
			{
				RandomText.text = "合成模式（定向）";
			}
		}

		public void OnClick1()
		{
			Singleton<EndlessLevelManager>.instance.Currency.AddCurrency(1000);
		}

		public void OnClick2()
		{
			var tower = Singleton<EndlessRandomTower>.instance.getTowerByName("CopyCatTower");
			int lv = 0;

			// With the toggle on, the level is 0 before DOUBLE_GEM_TIME and min(MinLevel, 1)
			// afterwards. With it off, the typed level is one-based, so 3 becomes 2, while
			// unparsable text gives 0 and clamps to 0.
			if (WaterToggle.isOn)
			{
				if (Singleton<EndlessUIStart>.instance.GameStartTime >= JsonDataCenter.DOUBLE_GEM_TIME)
				{
					lv = Mathf.Min(Singleton<EndlessGameUI>.instance.MinLevel, 1);
				}
			}
			else
			{
				int newlv = 0;
				int.TryParse(WaterInput.text, out newlv);
				lv = Mathf.Clamp(newlv - 1, 0, ElfUpgradeData.MaxTowerLevel - 1);
			}

			Singleton<EndlessRandomTower>.instance.RandomPlaceTower(tower, lv);
		}

		public void OnClick3()
		{
			// Uses the same level rule as OnClick2, with FireToggle and FireInput for GrowUpTower.
			var tower = Singleton<EndlessRandomTower>.instance.getTowerByName("GrowUpTower");
			int lv = 0;

			if (FireToggle.isOn)
			{
				if (Singleton<EndlessUIStart>.instance.GameStartTime >= JsonDataCenter.DOUBLE_GEM_TIME)
				{
					lv = Mathf.Min(Singleton<EndlessGameUI>.instance.MinLevel, 1);
				}
			}
			else
			{
				int newlv = 0;
				int.TryParse(FireInput.text, out newlv);
				lv = Mathf.Clamp(newlv - 1, 0, ElfUpgradeData.MaxTowerLevel - 1);
			}

			Singleton<EndlessRandomTower>.instance.RandomPlaceTower(tower, lv);
		}

		public void OnClick4()
		{
			// Uses the same level rule, with WoodToggle and WoodInput for BlinkTower.
			var tower = Singleton<EndlessRandomTower>.instance.getTowerByName("BlinkTower");

			int lv = 0;

			if (WoodToggle.isOn)
			{
				if (Singleton<EndlessUIStart>.instance.GameStartTime >= JsonDataCenter.DOUBLE_GEM_TIME)
				{
					lv = Mathf.Min(Singleton<EndlessGameUI>.instance.MinLevel, 1);
				}
			}
			else
			{
				int newlv = 0;
				int.TryParse(WoodInput.text, out newlv);
				lv = Mathf.Clamp(newlv - 1, 0, ElfUpgradeData.MaxTowerLevel - 1);
			}

			Singleton<EndlessRandomTower>.instance.RandomPlaceTower(tower, lv);
		}

		public void OnClick5()
		{
			// Flips the merge mode and refreshes the label to match.
			GameConfig.CreateRandomTower = !GameConfig.CreateRandomTower;
			if (GameConfig.CreateRandomTower)
			{
				RandomText.text = "合成模式（随机）";
			}
			else
			{
				RandomText.text = "合成模式（定向）";
			}
		}

		public void OnClick6()
		{
			Singleton<EndlessUIStart>.instance.GuideEnergyUp(200);
		}

		public void OnClick7()
		{
			GMPanel.SetActive(false);
		}

		public void OpenAllTowerGrid()
		{
			EventCenter.Ins.BroadCast((int)EventType.OpenAllTowerGrid);
		}
	}
}
