using System;
using System.Collections.Generic;
using Core.Utilities;
using TowerDefense.Level;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TeldeVio
{
    /// <summary>
    /// Each enemy that leaves the field may drop the current wave's reward, at the wave's drop
    /// rate. A level's drops are picked up when its waves are done, or by PickUpAllDrop at the end.
    /// </summary>
    public class EndlessDropManager : Singleton<EndlessDropManager>
    {
        public event Action<EndlessDrop> ObtainDropEvent;

        private List<EndlessDrop> dropList = new List<EndlessDrop>();
        private List<EndlessDrop> obtainedList = new List<EndlessDrop>();

        void Start()
        {
            EndlessLevelManager.instance.DecrementEnemies += OnEnemyRemoved;
            EndlessLevelManager.instance.WaveManager.AllWaveCompleted += PickUpAllDrop;
        }

        private void OnEnemyRemoved(int count)
        {
            EndlessWaveManager waveManager = EndlessLevelManager.instance.WaveManager;
            int wave = Mathf.Min(waveManager.CurrentWaveIndex, waveManager.TotalWaves - 1);
            reward dropReward = EndlessPortData.GetDropReward(waveManager.Level, wave);
            if (dropReward != null && Random.Range(0f, 1f) < EndlessPortData.GetDropRate(waveManager.Level, wave))
            {
                dropList.Add(new EndlessDrop { Reward = dropReward });
            }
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
