/*
 * Drives the boss's visible body and its skill title. RefreshBody loads
 * "Prefabs/Boss/Boss_<resId>", parents the instance under this object, and caches its Animator.
 * ChangeState then sets the Animator's integer "State". LateUpdate watches the Animator's base
 * layer: when the summon clip finishes it broadcasts EndlessBossSummonEnd and moves to Standing,
 * and when the death clip finishes it clears the boss and hides the tunnel. Glint, triggered by an
 * event, flashes the Title image three times and then broadcasts completion.
 */
using Core.Utilities;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.UI.HUD;

namespace TeldeVio
{
    public class EndlessBossCtrl : Singleton<EndlessBossCtrl>
    {
        public EndlessBossActionState ActionState { get; set; }
        string titlePath = "UI/Endless/SkillTitle/";
        string prefabPath = "Prefabs/Boss/Boss_";
        Animator BossAnimator;
        public Image Title;
        ParticleSystem deadPS;
        ParticleSystem deadMoney;
        GameObject Body;

        void Start()
        {
            // Setting alpha to 0 through ColorVal also deactivates the title, so it starts hidden.
            ColorVal = 0;
            EventCenter.Ins.Add<int>((int)EventType.EndlessBossSkillGlintTitle, Glint);
        }

        void LateUpdate()
        {
            if (BossAnimator == null)
            {
                return;
            }
            var state = BossAnimator.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime of 1 or more means the clip has played through at least once.
            if (state.IsName("Boss_Summon") && state.normalizedTime >= 1)
            {
                EventCenter.Ins.BroadCast((int)EventType.EndlessBossSummonEnd);
                ChangeState(EndlessBossActionState.Standing);
                return;
            }
            if (state.IsName("Boss_Death") && state.normalizedTime >= 1)
            {
                // ClearBoss nulls BossAnimator, so the early return stops this check from running
                // again on later frames.
                ClearBoss();
                Singleton<EndlessLevelManager>.instance.WaveManager.HideTunel();
            }
        }

        public void ClearBoss()
        {
            BossAnimator = null;
            deadPS = null;
            deadMoney = null;
            if (Body != null)
            {
                GameObject.Destroy(Body);
                Body = null;
            }
        }

        void Glint(int skillType)
        {
            // For example, skillType 2 loads "UI/Endless/SkillTitle/2".
            Title.sprite = Resources.Load<Sprite>(string.Format("{0}{1}", titlePath, skillType));
            
            Sequence s = DOTween.Sequence();
            Color color = Title.color;
            color.a = 0;
            Title.color = color;
            Title.gameObject.SetActive(true);
            // Three rises of 0.3 s to alpha 1, each followed by a 0.15 s fall to 0, for 1.35 s in
            // total. Ending at 0 leaves the title deactivated.
            s.Append(DOTween.To(() => { return ColorVal; }, _ => { ColorVal = _; }, 1, 0.3f));
            s.Append(DOTween.To(() => { return ColorVal; }, _ => { ColorVal = _; }, 0, 0.15f));
            s.Append(DOTween.To(() => { return ColorVal; }, _ => { ColorVal = _; }, 1, 0.3f));
            s.Append(DOTween.To(() => { return ColorVal; }, _ => { ColorVal = _; }, 0, 0.15f));
            s.Append(DOTween.To(() => { return ColorVal; }, _ => { ColorVal = _; }, 1, 0.3f));
            s.Append(DOTween.To(() => { return ColorVal; }, _ => { ColorVal = _; }, 0, 0.15f));
            s.AppendCallback(() =>
            {
                EventCenter.Ins.BroadCast((int)EventType.EndlessBossSkillGlintTitleCompleted);
            });
        }

        /// <summary>
        /// Reads and writes the title's alpha. Any write also sets the title active only while the
        /// alpha is nonzero.
        /// </summary>
        private float ColorVal
        {
            get
            {
                return Title.color.a;
            }
            set
            {
                Title.gameObject.SetActive(value != 0);
                Color color = Title.color;
                color.a = value;
                Title.color = color;
            }
        }

        public void ChangeState(EndlessBossActionState newState)
        {
            ActionState = newState;
            if (newState == EndlessBossActionState.Death)
            {
                // The death particles play only if they are set.
                deadPS?.Play();
                deadMoney?.Play();
            }
            // BossAnimator is only set by RefreshBody, so that must run before ChangeState.
            BossAnimator.SetInteger("State", (int)newState);
        }

        public void RefreshBody(int resId)
        {
            var bossObj = Resources.Load<GameObject>(string.Format("{0}{1}", prefabPath, resId));
            if (bossObj == null)
            {
                Debug.LogError(string.Format("---- 加载boss资源出错，resId: {0} ----", resId));
                return;
            }
            Body = GameObject.Instantiate(bossObj);
            // Passing false keeps the prefab's local transform values relative to this object.
            Body.transform.SetParent(transform, false);

            BossAnimator = Body.GetComponent<Animator>();
        }
    }
}
