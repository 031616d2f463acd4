using StandIn;
using TeldeVio;
using TowerDefense.Agents;
using B = Host.Build;

namespace Host
{
    /// <summary>The boss-skill prefabs of "Endless2D" that Resources.Load asks for; the skill titles UI/Endless/SkillTitle/{type}
    /// are art (placeholders).</summary>
    public static partial class Endless2DScene
    {
        private static void RegisterBossSkillPrefabs()
        {
            // BubbleBombBlood: the hits a bomb still needs, kept over the bomb under MainUI/BloodUI.
            Engine.Prefab("Prefabs/BubbleBombBlood", go => Set(go.AddComponent<BubbleBombBlood>(), "bloodText", B.Tmp("Count", go.transform, "", 0, 0)), true);
            Engine.Prefab("Prefabs/Endless/BubbleBomb", go =>
            {
                BubbleBombAgent bomb = EnemyBody<BubbleBombAgent>(go);
                bomb.NormalEffect = Particle("NormalEffect", go.transform);
                bomb.ExplodeEffect = Particle("ExplodeEffect", go.transform);
            });
            Engine.Prefab("Prefabs/Endless/WoodPile", go =>
            {
                WoodPileAgent pile = EnemyBody<WoodPileAgent>(go);
                pile.appearPS = Particle("AppearPS", go.transform).gameObject;
                pile.diePS = Particle("DiePS", go.transform).gameObject;
                pile.diePS.SetActive(false);
            });
            // The trap's stages over a tower; Tower plays the particle system of each one's first child.
            foreach (string name in new[] { "BondageBubble", "BondageBubbleBomb", "BondageBubbleTap", "BondageBubbleWarning" })
            {
                Effect("Prefabs/Endless/" + name);
            }
        }
    }
}
