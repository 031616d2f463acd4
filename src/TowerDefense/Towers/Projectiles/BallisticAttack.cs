/*
 * Applies one hit from a tower's projectile to an agent, and picks the damage path by the agent's
 * type. Normal agents take the elf's base damage plus any endless buff bonus. That damage is then
 * raised by a crit, an enhanced-bullet multiplier and water-tower frost, and may also start a
 * chain explosion. After the hit comes a slow, floating damage text, frost state and a repel.
 * Bubble bombs only broadcast an event, and wood piles take base damage scaled for one elf id.
 * TowerPtr must be assigned before DealDamage, and the static helpers read EndlessBuffManager
 * buffs when they exist, falling back to elf data otherwise.
 */
using System;
using TeldeVio;
using UnityEngine;
using ActionGameFramework.Health;
using TowerDefense.Agents;
using ActionGameFramework.Projectiles;
using TowerDefense.UI.HUD;
using Core.Utilities;
using Random = UnityEngine.Random;

namespace TowerDefense.Towers.Projectiles
{
    /// <summary>
    /// The attribute guarantees a Damager on the same object, so the lookup in Awake has something
    /// to find.
    /// </summary>
    [RequireComponent( typeof( Damager ) )]
    public class BallisticAttack : MonoBehaviour
    {
        /// <summary>
        /// Only the sign is read: any value above zero turns on the explode attack and the
        /// multi-kill broadcast in HandleNormal.
        /// </summary>
        public float          chainAttackRate;
        /// <summary>
        /// Cached in Awake from this object; HandleWoodPile takes its alignment from this field
        /// rather than from a parameter.
        /// </summary>
        protected Damager     damager;
        public    Tower       TowerPtr;
        public    float       attackRise { get; set; }

        /// <summary>
        /// The enemy is cast to Agent to read AgentType; types without a case fall to default and
        /// nothing happens. The damager argument reaches only the Normal path.
        /// </summary>
        public void DealDamage(Targetable enemy, Damager damager = null)
        {
            switch ((enemy as Agent).AgentType)
            {
                case SpawnAgentType.Normal:
                    HandleNormal(enemy, damager);
                    break;
                case SpawnAgentType.BubbleBomb:
                    HandleBubbleBomb(enemy);
                    break;
                case SpawnAgentType.WoodPile:
                    HandleWoodPile(enemy);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Base damage comes from the elf id and tower level; for elf 301 it is scaled by the
        /// pile's FireHurtRate, so base 50 with rate 2 deals 100, and a restrain word floats at the
        /// pile.
        /// </summary>
        private void HandleWoodPile(Targetable enemy)
        {
            float basicDamage = ElfInfoData.GetBasicDamage(TowerPtr.ElfId, TowerPtr.currentLevel);
            if (TowerPtr.ElfId == 301)
            {
                basicDamage = basicDamage * (enemy as WoodPileAgent).FireHurtRate;
            }
            enemy.TakeDamage(basicDamage, enemy.position, damager.alignmentProvider);
            if (TowerPtr.ElfId == 301)
            {
                Singleton<EndlessGameUI>.instance.FloatRestrainWord(enemy.position);
            }
        }

        private void HandleBubbleBomb(Targetable enemy)
        {
            // No damage is applied to a bubble bomb here; the hit is reported only as an event
            // carrying the bomb's Id.
            EventCenter.Ins.BroadCast<int>((int)EventType.EndlessBossSkillBubbleBombGetHit, (enemy as BubbleBombAgent).Id);
        }

        /// <summary>
        /// b_crit is read in thousandths, so 150 gives a 0.15 chance; a CritProbabilityAdd buff may
        /// replace that chance, and a chance of 1 or more crits on every roll.
        /// </summary>
        public static bool IsCrit(int elfId)
        {
            elf_info  info      = ElfInfoData.GetDataById(elfId);
            float     fCrit     = 0f;
            if (info          != null)
            {
                fCrit         = info.b_crit / 1000.0f;
            }

            CritProbabilityAdd critAdd = (CritProbabilityAdd)EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.CritProbabilityAdd);
            if (critAdd          != null)
            {
                fCrit  = critAdd.GetCrit(elfId, fCrit);
            }

            return Random.Range(0f, 1f) <= fCrit;
        }

        /// <summary>
        /// Returns only the buff's extra crit multiplier, which HandleNormal adds on top of the
        /// elf's own b_critdmg; with no buff it adds 0.
        /// </summary>
        public static float GetCritDamageRate(int elfId)
        {
            CritDamageAdd critDamageAdd = (CritDamageAdd) EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.CritDamageAdd);
            if (critDamageAdd       != null)
            {
                return critDamageAdd.GetCritDamageRate(elfId);
            }

            return 0f;
        }

        /// <summary>
        /// The order matters: bonus, crit, enhanced multiplier and frost all scale the damage
        /// before TakeDamage, and the same final number feeds the chain explosion, the slow and the
        /// damage text.
        /// </summary>
        private void HandleNormal(Targetable enemy, Damager damager)
        {
            // An enhanced bullet that has already repelled a target deals no further damage.
            if ((TowerPtr != null) && damager.IsEnhancedBullet && damager.IsRepeled)
            {
                return;
            }

            float     basicDamage = ElfInfoData.GetBasicDamage(TowerPtr.ElfId, TowerPtr.currentLevel);
            {
                elf_info  info    = ElfInfoData.GetDataById(TowerPtr.ElfId);
                if (EndlessBuffManager.instanceExists)
                {
                    // The buff's return value is added rather than multiplied: base 100 with a
                    // buff result of 20 becomes 120.
                    basicDamage += EndlessBuffManager.instance.ProcessEndlessBuffAttack(basicDamage, TowerPtr.ElfId);
                }
                // A crit bullet (CritBulletAdd buff) lands as a crit.
                bool      bCrit   = (TowerPtr.bulletCtl != null && TowerPtr.bulletCtl.UseCritBullet()) || IsCrit(TowerPtr.ElfId);
                // b_critdmg is also in thousandths: 500 gives 0.5, and with a buff rate of 0.2 the
                // damage is multiplied by 1.7, so 120 becomes 204.
                if (bCrit)
                {
                    float fRate = info != null ? info.b_critdmg/ 1000.0f : 0f;
                    basicDamage  *= 1 + fRate + GetCritDamageRate(TowerPtr.ElfId);
                }

                // Applied after the crit, so a crit enhanced bullet of 204 becomes 2040.
                if (damager.IsEnhancedBullet)
                {
                    basicDamage *= 10;
                }


                //计算霜冻伤害    
                bool      bFrost     =            HandleWaterFrost(TowerPtr.ElfId, enemy as Agent, ref basicDamage);

                // Receives the count returned by the explode attack; the target's own death is
                // added after TakeDamage.
                int       count      = 0;
                if (chainAttackRate           > 0)
                {
                    count              = Singleton<AgentInsManager>.instance.StartExplodeAttack(enemy as Agent, basicDamage);
                }

                // liveID and position are saved before damage so the text uses the pre-hit
                // position, and the hit reaction below runs only if liveID is unchanged
                // afterwards.
                var oldId = enemy.liveID;
                var oldPolsition = enemy.position;

                enemy.TakeDamage(basicDamage, enemy.position, damager.alignmentProvider);
                if (chainAttackRate >    0)
                {
                    if (enemy.isDead)
                    {
                        count++;
                    }
                    // The one-time kill event is sent only for two or more kills in a single hit.
                    if (count >                    1)
                    {
                        EventCenter.Ins.BroadCast<int>((int)EventType.EndlessOneTimeKillCount, count);
                    }
                }
                // Only the water tower slows; other elf ids return at once.
                ProcessTowerAttributeAttack(enemy, basicDamage, TowerPtr.ElfId);
                // Damage text is skipped for opponent agents; GameUI shows every hit, while
                // EndlessGameUI shows only crits, together with a crit word.
                if (enemy.opponentAgent == false)
                {
                    if (Singleton<GameUI>.instanceExists)
                    {
                        Singleton<GameUI>.instance.generateBloodText(oldPolsition,
                            basicDamage, bCrit);
                    }
                    else if (Singleton<EndlessGameUI>.instanceExists && bCrit)
                    {
                        Singleton<EndlessGameUI>.instance.generateBloodText(oldPolsition,
                            basicDamage,true , false, false);
                        Singleton<EndlessGameUI>.instance.FloatCritWord(oldPolsition);
                    }
                }
                // 设置霜冻
                if (!enemy.isDead && bFrost)
                {
                    (enemy as Agent).IsFrost = true;
                    (enemy as Agent).FrostRemainTime = FrostTimeAdd.DefaultFrostTime;
                    // Frost lasts FrostTimeAdd.DefaultFrostTime unless a FrostTimeAdd buff
                    // supplies a per-elf time.
                    FrostTimeAdd frostTimeAdd = (FrostTimeAdd)EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.FrostTimeAdd);
                    if (frostTimeAdd != null)
                    {
                        (enemy as Agent).FrostRemainTime = frostTimeAdd.GetFrostTime(TowerPtr.ElfId);
                    }
                }

                // IsRepeled is set before AgentBeRepelled, so any later hit from this enhanced
                // bullet returns at the top of HandleNormal.
                if (!enemy.isDead && enemy.liveID == oldId)
                {
                    (enemy as Agent).PlayOnHit();
                    if (TowerPtr != null && damager.IsEnhancedBullet && !damager.IsRepeled)
                    {
                        damager.IsRepeled = true;
                        (enemy as Agent).AgentBeRepelled();
                    }
                }
            }
        }

        /// <summary>
        /// Acts only for the water tower. An already frozen enemy takes 1 plus the buff rate times
        /// damage, so 0.3 turns 100 into 130. An unfrozen enemy instead rolls to become frozen. It
        /// returns true only on a successful roll, and the caller applies frost after damage.
        /// </summary>
        public static bool HandleWaterFrost(int elfId, Agent enemy, ref float basicDamage)
        {
            bool      bFrost     = false;
            if (elfId == ELFType.WaterTower)
            {
                if (enemy.IsFrost)
                {
                    FrostDamageAdd frostDamageAdd = (FrostDamageAdd)EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.FrostDamageAdd);
                    if (frostDamageAdd != null)
                    {
                        basicDamage        *= (1 + frostDamageAdd.GetFrostDamageAdd(elfId));
                    }
                }
                else
                {
                    FrostProbabilityAdd add = (FrostProbabilityAdd)EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.FrostProbabilityAdd);
                    if (add                != null)
                    {
                        float frostPro      = add.GetFrostProbaility(elfId);
                        if (Random.Range(0f, 1f) <= frostPro)
                        {
                            bFrost          = true;
                        }
                    }
                }
            }

            return bFrost;
        }

        /// <summary>
        /// The slow rate is 0.2 plus any SlowDown buff amount, so a buff of 0.1 gives 0.3.
        /// </summary>
        protected void ProcessTowerAttributeAttack(Targetable enemy, float damage, int elfId)
        {
            if (elfId != ELFType.WaterTower)
            {
                return;
            }
            SlowDown add = (SlowDown)EndlessBuffManager.instance?.GetBuffInstanceByType(EndlessBuffEffectType.SlowDown);
            (enemy as Agent).addSpeedSlowRate(0.2f + (add == null ? 0 : add.GetSlowDownAdd(TowerPtr.ElfId)));
        }
               
        /// <summary>
        /// Virtual so subclasses can extend it; attackRise starts at 0.
        /// </summary>
        protected virtual void Awake( )
        {
            damager = GetComponent<Damager>( );
            attackRise = 0;
        }

    }
}
