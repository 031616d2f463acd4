using System;
using System.Collections.Generic;
using System.Linq;
using TeldeVio;
using TowerDefense.Agents;
using TowerDefense.Level;
using TowerDefense.Towers;
using static Tests.Play;

namespace Tests
{
    /// <summary>What the endless-mode tests read and do in "Endless2D".</summary>
    public static class EndlessPlay
    {
        public const string Cards = "UICamera/TopCanvas/BuffSelect/Panel/";
        public const string ElfPanel = "UICamera/BottomCanvas/Panel/ElfUpgradePanel(Clone)";
        public const string Gm = "UICamera/TopCanvas/GM/";

        public static List<Agent> Agents() => AgentInsManager.instance.GetWaveLineList().SelectMany(l => l.listAgent).ToList();

        public static int Currency => EndlessLevelManager.instance.Currency.currentCurrency;

        /// <summary>"Endless2D" running for a player who has done the tutorial: the countdown, then the buff choice answered with a
        /// card that gives neither gold, towers nor any of avoid (the cards are drawn at random).</summary>
        public static void StartRunning(params EndlessBuffEffectType[] avoid)
        {
            Play.Start("Endless2D", ("GemBattleGuide", 1));
            Play.Do("wait 4.2");
            int card = Enumerable.Range(0, 3).First(i => EndlessBuffData.GetBuffByIndex(i).EffectType is var e
                && e != EndlessBuffEffectType.GoldAdd && e != EndlessBuffEffectType.ObtainTower && !avoid.Contains(e));
            Play.Do("tap " + Cards + "Buff" + card);
        }

        /// <summary>A waiting tower dragged with host's drag onto the lane's row-3 cell (the dragged ghost sits 55 px below the
        /// pointer); the tower there.</summary>
        public static Tower ToAttackRow(Tower t, int lane)
        {
            UnityEngine.Vector3 from = Host.Commands.ScreenPoint(t.gameObject);
            Do("wait 0.3", $"drag {from.x:0},{from.y:0} {540 + 138.6f * (lane - 2):0},{474.9f + 138.6f * 3 + 55:0}", "wait 0.3");
            return TowerDefense.UI.HUD.EndlessGameUI.instance.FindTowerWithGridIdx(lane, 3);
        }

        /// <summary>Every enemy on the lanes shot dead.</summary>
        public static void KillAll()
        {
            foreach (Agent a in Agents().Where(a => a.AgentType == SpawnAgentType.Normal))
            {
                a.TakeDamage(a.healthVal, a.position, null);
            }
        }

        /// <summary>Frames until done (at most limit game seconds) while the player answers the buff and upgrade panels (first
        /// card) as they come; every runs each frame.</summary>
        public static void Playing(Func<bool> done, float limit, Action every = null)
        {
            Until(done, limit, () =>
            {
                if (Shown(Cards + "Buff0")) Do("tap " + Cards + "Buff0");
                if (Shown(ElfPanel)) Do("tap \"" + ElfPanel + "\"");
                every?.Invoke();
            });
        }
    }
}
