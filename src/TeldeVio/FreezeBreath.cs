/*
 * Drives a water skill with two parts: a charge gauge shown by scaling ProgressImg on y against a
 * static ten-unit charge time, and a release that damages, slows and may freeze every living agent
 * on one wave line. ReleaseFreeze computes damage for each agent through GetFinalDamage and
 * reports bubble-bomb hits and multi-kills through EventCenter. PlayFreezeEffect separately spawns
 * a pooled jet at the line's end and plays the skill sound. Both methods take the same waveLineId
 * index into AgentInsManager's wave-line list.
 */
using System.Collections.Generic;
using DG.Tweening;
using TowerDefense.Agents;
using Core.Health;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.Towers.Projectiles;
using TowerDefense.UI;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;

using MoreMountains.NiceVibrations;

using Core.Utilities;

namespace TeldeVio
{
	public class FreezeBreath : MonoBehaviour
	{
		public static float ChargeTime { get; private set; } = 10;
		public float EffectTime { get; private set; } = 2f;
		public int DamageCount { get; private set; } = 6;

		public float SkillTime { get; private set; } = 2.5f;

		public Image ProgressImg;

		private int currentProgress = 0;
		public int CurrentProgress { get; private set; } = 0;
		public int ReleaseCount { get; set; } = 0;

		public void SetCtrlProgress(int progress)
		{
			// A full charge, 10 here, wraps to 0 so the gauge shows as empty.
			if (progress == (int)Mathf.Floor(FreezeBreath.ChargeTime))
			{
				progress = 0;
			}

			// Completes any running scale tween so it cannot overwrite the instant set below.
			ProgressImg.rectTransform.DOKill(true);
			SetProgress(progress, false);
		}

		public void SetProgress(int progress, bool ani = true)
		{
			// Repeated values are ignored, so an unchanged progress does not start a fresh tween
			// on each call.
			if (CurrentProgress == progress)
			{
				return;
			}

			CurrentProgress = progress;
			// Scale is progress over ChargeTime, so 4 gives 0.4. It animates over 0.3 seconds, or
			// applies at once when ani is false.
			ProgressImg.rectTransform.DOScaleY(progress / FreezeBreath.ChargeTime, ani ? 0.3f : 0);
		}

		/// <summary>
		/// This float overload sets the scale immediately and stores the floored value, so 7.6
		/// shows 0.76 but records 7.
		/// </summary>
		public void SetProgress(float progress)
		{
			ProgressImg.rectTransform.DOScaleY(progress / FreezeBreath.ChargeTime, 0);
			CurrentProgress = (int)Mathf.Floor(progress);
		}

		public GameObject FreezeJet;

		public void ReleaseFreeze(int waveLineId, Tower tower, IAlignmentProvider alignmentProvider)
		{
			List<Agent> alive = Singleton<AgentInsManager>.instance.GetWaveLineList()[waveLineId].listAgent;
			if (alive.Count == 0)
			{
				return;
			}
			// Works on a copy, so the walk is unaffected if the wave's live list changes while
			// agents take damage.
			List<Agent> _targets = new List<Agent>();
			for (int i = 0; i < alive.Count; i++)
			{
				_targets.Add(alive[i]);
			}
			int deadCount = 0;
			while (_targets.Count > 0)
			{
				Agent target = _targets[0];
				_targets.Remove(_targets[0]);
				if (target.isDead)
				{
					continue;
				}
				if (target.AgentType == SpawnAgentType.Normal)
				{
					float finalDamage = GetFinalDamage(tower, target);

					// This call may change finalDamage through the ref argument. Its return value
					// decides whether a surviving agent is frozen.
					bool isFrost = BallisticAttack.HandleWaterFrost(ELFType.WaterTower, target, ref finalDamage);
					target.addSpeedSlowRate(0.15f);
					target.PlayOnHitImmediately();
					if (target.HasSlowDownText == false)
					{
						Singleton<EndlessGameUI>.instance.FloatSlowDownWord(target.position);
						target.HasSlowDownText = true;
					}
					target.TakeDamage(finalDamage, target.position, alignmentProvider);
					// Agents killed by this hit are counted and skip the frost step.
					if (target.isDead)
					{
						deadCount++;
						continue;
					}

					if (isFrost)
					{
						target.IsFrost = true;
						target.FrostRemainTime = FrostTimeAdd.DefaultFrostTime;
						FrostTimeAdd frostTimeAdd = (FrostTimeAdd)Singleton<EndlessBuffManager>.instance.GetBuffInstanceByType(EndlessBuffEffectType.FrostTimeAdd);
						if (frostTimeAdd != null)
						{
							// An active FrostTimeAdd buff replaces the default frost duration.
							target.FrostRemainTime = frostTimeAdd.GetFrostTime(ELFType.WaterTower);
						}
					}
				}
				else if (target.AgentType == SpawnAgentType.BubbleBomb)
				{
					EventCenter.Ins.BroadCast((int)EventType.EndlessBossSkillBubbleBombGetHit, ((BubbleBombAgent)target).Id);
				}
			}

			// A release is reported as a multi-kill only when it kills two or more agents.
			if (deadCount > 1)
			{
				EventCenter.Ins.BroadCast((int)EventType.EndlessOneTimeKillCount, deadCount);
			}
		}

		//这个是从游戏中抠代码做的计算
		private float GetFinalDamage(Tower tower, Agent agent)
		{
			// Starts from the water tower's basic damage at the tower's level, then adds the
			// endless buff bonus when that manager exists. On a crit it multiplies by 1 +
			// b_critdmg/1000 + the extra crit rate. For example, 100 damage with b_critdmg 500 and
			// an extra 0.2 gives 170.
			if (tower == null || agent == null)
				return 0;

			var id = TowerDefense.Towers.Projectiles.ELFType.WaterTower;
			float damage = ElfInfoData.GetBasicDamage(id, tower.currentLevel);

			elf_info data = ElfInfoData.GetDataById(id);

			if (Singleton<EndlessBuffManager>.instanceExists)
			{
				damage += Singleton<EndlessBuffManager>.instance.ProcessEndlessBuffAttack(damage, id);
			}

			if (TowerDefense.Towers.Projectiles.BallisticAttack.IsCrit(id))
			{
				float critDamage = data != null ? data.b_critdmg / 1000f : 0f;
				damage *= 1f + critDamage + TowerDefense.Towers.Projectiles.BallisticAttack.GetCritDamageRate(id);
			}

			return damage;
		}

		public void PlayFreezeEffect(int waveLineId)
		{
			if (Singleton<AgentInsManager>.instance.GetWaveLineList()[waveLineId].listAgent.Count == 0)
			{
				return;
			}

			GameObject child = Poolable.TryGetPoolable(this.FreezeJet);
			ParticleSystem jet = child.GetComponent<ParticleSystem>();
			// The pooled prefab may hold its ParticleSystem on the root or on its first child.
			if (jet == null)
			{
				jet = child.transform.GetChild(0).GetComponent<ParticleSystem>();
			}
			jet.transform.position = Singleton<EndlessLevelManager>.instance.WaveManager.GetWaveEndPos(waveLineId);
			jet.Play();
			AudioSourceManager.Ins.Play(AudioEnum.WaterTowerSkill);
		}
	}
}
