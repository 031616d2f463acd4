using System;
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Level;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TeldeVio
{
    /// <summary>
    /// Each wave enemy killed may drop the current wave's reward, at the wave's drop rate; the
    /// wave's drop gold (EndlessLevelManager.DropCoin) then flies from it to the gold counter.
    /// A level's drops are picked up when its waves are done, or by PickUpAllDrop at the end.
    /// </summary>
    public class EndlessDropManager : Singleton<EndlessDropManager>
    {
        public event Action<EndlessDrop> ObtainDropEvent;

        private List<EndlessDrop> dropList = new List<EndlessDrop>();
        private List<EndlessDrop> obtainedList = new List<EndlessDrop>();
        public DropGold DropGoldPrefab;
        public Transform GoldTarget;

        void Start()
        {
            EndlessLevelManager.instance.WaveManager.AllWaveCompleted += PickUpAllDrop;
        }

        public void Drop(Vector3 position)
        {
            EndlessWaveManager waveManager = EndlessLevelManager.instance.WaveManager;
            int wave = Mathf.Min(waveManager.CurrentWaveIndex, waveManager.TotalWaves - 1);
            reward dropReward = EndlessPortData.GetDropReward(waveManager.Level, wave);
            if (dropReward != null && Random.Range(0f, 1f) < EndlessPortData.GetDropRate(waveManager.Level, wave))
            {
                dropList.Add(new EndlessDrop { Reward = dropReward });
                FlyGold(ViewPortAdj.instance.cachedCamera.WorldToScreenPoint(position));
            }
        }

        //掉落金币: 显示"+N"并飞向金币栏, 到达时加金币
        private void FlyGold(Vector3 screenPos)
        {
            int coin = EndlessLevelManager.instance.DropCoin;
            DropGold gold = Instantiate(DropGoldPrefab, GameObject.Find("MainUI/TextPanel").transform);
            gold.SetDrop(coin);
            FlyImage fly = gold.GetComponent<FlyImage>();
            fly.Init(true, coin);
            fly.SetDestination(null, screenPos, GoldTarget.position, true);
        }

        public void PickUpAllDrop()
        {
            for (int i = 0; i < dropList.Count; i++)
            {
                obtainedList.Add(dropList[i]);
                ObtainDropEvent?.Invoke(dropList[i]);
            }
            dropList.Clear();
        }

        public List<EndlessDrop> GetAllObtainedDrop()
        {
            return obtainedList;
        }
    }
}
