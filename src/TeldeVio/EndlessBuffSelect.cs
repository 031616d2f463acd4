using System;
using System.Collections.Generic;
using Core.Utilities;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// The buff choice before a level: one SelectBuffIcon card per offered buff. A tap on a card
    /// reports the card's index, which is the buff's index in the list given to Refresh.
    /// </summary>
    public class EndlessBuffSelect : Singleton<EndlessBuffSelect>
    {
        public GameObject Panel;
        public List<SelectBuffIcon> BuffIconList;

        public event Action<int> BuffSelectCompleted;

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < BuffIconList.Count; i++)
            {
                BuffIconList[i].OnSelectBuffCompleted += OnSelectBuffCompleted;
            }
            Panel.SetActive(false);
        }

        public void Refresh(List<EndlessBuffConfig> buffList)
        {
            for (int i = 0; i < buffList.Count; i++)
            {
                SelectBuffIcon icon = BuffIconList[i];
                endless_buff buff = buffList[i].Config;
                icon.Index = i;
                icon.SetIcon(buff.image);
                icon.SetQuality(buff.rare);
                icon.SetName(buff.name);
                icon.SetEffect(buff.brief);
                icon.SetRare(buff.rare);
                icon.SetIsGold(buffList[i].EffectType == EndlessBuffEffectType.GoldAdd);
            }
        }

        public void ShowBuffUI()
        {
            Panel.SetActive(true);
        }

        private void OnSelectBuffCompleted(int index)
        {
            BuffIconList[index].Fly();
            Panel.SetActive(false);
            BuffSelectCompleted?.Invoke(index);
        }
    }
}
