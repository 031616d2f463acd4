using StandIn;
using TeldeVio;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>"Endless2D"'s drop gold (the prefab that flies from a killed enemy to the gold counter with its "+N") and the
    /// multi-kill popup UICamera/MainUI/DoubleHitImg (clear until a multi-kill).</summary>
    public static partial class Endless2DScene
    {
        private static void Rewards(EndlessDropManager drops)
        {
            drops.DropGoldPrefab = Engine.Prefab(null, go =>
            {
                go.name = "DropGold";
                ((RectTransform)go.transform).sizeDelta = new Vector2(60, 60);
                go.AddComponent<Image>();
                go.AddComponent<FlyImage>();
                go.AddComponent<DropGold>().GoldText = B.Tmp("GoldText", go.transform, "", 0, 40);
            }, true).GetComponent<DropGold>();
            drops.GoldTarget = GameObject.Find("UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer/CurrencyImage").transform;

            Image popup = B.Ui<Image>("DoubleHitImg", GameObject.Find("UICamera/MainUI").transform, 540, 1300, 500, 200);
            popup.color = new Color(1, 1, 1, 0);
            popup.gameObject.AddComponent<DoubleHitImg>();
        }
    }
}
