using System;
using System.Collections.Generic;
using System.Linq;
using TeldeVio;
using TowerDefense.Agents;
using TowerDefense.Level;
using static Tests.Play;

namespace Tests
{
    /// <summary>What the endless-mode tests read and do in "Endless2D".</summary>
    public static class EndlessPlay
    {
        public const string Cards = "UICamera/TopCanvas/BuffSelect/Panel/";
        public const string ElfPanel = "UICamera/BottomCanvas/Panel/ElfUpgradePanel(Clone)";

        public static List<Agent> Agents() => AgentInsManager.instance.GetWaveLineList().SelectMany(l => l.listAgent).ToList();

        public static int Currency => EndlessLevelManager.instance.Currency.currentCurrency;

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
