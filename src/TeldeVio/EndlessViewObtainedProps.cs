/*
 * Shows a toggleable panel counting the drops obtained so far. Start subscribes to
 * EndlessDropManager's ObtainDropEvent. Refresh recounts every obtained drop from the manager,
 * both when the panel is opened and when a drop arrives while the panel is visible. Box rewards
 * with ids 1 to 3 fill slots 0 to 2, and Gold fills slot 3.
 */
using System.Collections.Generic;
using Core.Utilities;
using TeldeVio;
using Protobuf;
using TowerDefense.Level;
using UnityEngine;
using UnityEngine.UI;

namespace TeldeVio
{
    public class EndlessViewObtainedProps : Singleton<EndlessViewObtainedProps>
    {
        public GameObject RewardInfoUI;
        public Text PrimaryTreasure; // 初级宝箱
        public Text MiddleTreasure; // 中级宝箱
        public Text AdvancedTreasure; // 高级宝箱
        public Text Gold; // 金币

        bool isShow = false;
        /// <summary>
        /// Slots 0 to 2 hold the box counts by box id, and slot 3 holds the Gold total.
        /// </summary>
        int[] countArr = new int[4];

        void Start()
        {
            Singleton<EndlessDropManager>.instance.ObtainDropEvent += OnObtainDrop;
        }

        void OnEnable()
        {
            RewardInfoUI.SetActive(false);
            // Re-enabling always starts with the panel hidden, so the next click shows it.
            isShow = false;
        }

        public void OnClick()
        {
            AudioSourceManager.Ins.Play(AudioEnum.UI);
            isShow = !isShow;
            if (isShow)
            {
                Refresh();
            }
            RewardInfoUI.SetActive(isShow);
        }

        void Refresh()
        {
            CalculateCount();
            PrimaryTreasure.text = string.Format("初级宝箱×{0}", countArr[0]);
            MiddleTreasure.text = string.Format("中级宝箱×{0}", countArr[1]);
            AdvancedTreasure.text = string.Format("高级宝箱×{0}", countArr[2]);
            Gold.text = string.Format("钻石×{0}", countArr[3]);
        }

        void CalculateCount()
        {
            int[] count = new int[4];
            List<EndlessDrop> dropList = Singleton<EndlessDropManager>.instance.GetAllObtainedDrop();
            for (int i = 0; i < dropList.Count; i++)
            {
                switch (dropList[i].Reward.type)
                {
                    case CURRENCY.Gold:
                        count[3] += dropList[i].Reward.count;
                        break;
                    case CURRENCY.Box:
                        // Box id 1 maps to slot 0, so a Box with id 2 and count 3 adds 3 to the
                        // middle count. Currency types other than Gold and Box are not counted.
                        count[dropList[i].Reward.id - 1] += dropList[i].Reward.count;
                        break;
                }
            }
            // A fresh array is built on each call, so repeated refreshes do not double-count.
            countArr = count;
        }

        /// <summary>
        /// 有掉落被获得
        /// </summary>
        /// <param name="data"></param>
        public void OnObtainDrop(EndlessDrop data)
        {
            // While the panel is hidden, new drops are not counted until the next open.
            if (RewardInfoUI.activeInHierarchy)
            {
                Refresh();
            }
        }
    }
}
