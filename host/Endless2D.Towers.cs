/*
 * Builds the tower library of Endless2D as chains of prefabs. Each tower prefab holds its level
 * prefab, each level holds the ghost, and each level with a shot holds a projectile prefab. Every
 * link is built before the prefab that refers to it, hence ghost, then level, then tower. The
 * library keeps the order of its adds, so indices 0-4 are Blink, CopyCat, GrowUp, Skill_Fire and
 * Skill_Bomb.
 */
using ActionGameFramework.Health;
using ActionGameFramework.Projectiles;
using StandIn;
using TeldeVio;
using TMPro;
using TowerDefense.Affectors;
using TowerDefense.Targetting;
using TowerDefense.Towers;
using TowerDefense.Towers.Data;
using TowerDefense.Towers.Projectiles;
using TowerDefense.Towers.TowerLaunchers;
using TowerDefense.UI.HUD;
using UnityEngine;
using B = Host.Build;

namespace Host
{
    /// <summary>The tower library of "Endless2D": the three normal towers (0-2), featureless, as the code that moves, merges
    /// and deploys them and the tutorial's swap require, and the two skill towers (3-4).</summary>
    public static partial class Endless2DScene
    {
        /// <summary>
        /// None gives a level with a Targetter but no attack. The other three values pick both the
        /// launcher and the projectile's moving part.
        /// </summary>
        internal enum Shot { None, Hitscan, Homing, Ballistic }

        private static TowerLibrary BuildTowerLibrary()
        {
            TowerLibrary library = ScriptableObject.CreateInstance<TowerLibrary>();
            // Normal towers have no feature and one function each; the two skill towers have a
            // feature and no function.
            library.Add(TowerPrefab("BlinkTower", 101, EFeatureTower.NULL, ETowerFuntion.BULLET, Shot.Hitscan));
            library.Add(TowerPrefab("CopyCatTower", 201, EFeatureTower.NULL, ETowerFuntion.FREEZE, Shot.Homing));
            library.Add(TowerPrefab("GrowUpTower", 301, EFeatureTower.NULL, ETowerFuntion.ENERGY, Shot.Ballistic));
            library.Add(TowerPrefab("Skill_Fire", 401, EFeatureTower.Skill_Fire, ETowerFuntion.NULL, Shot.None));
            library.Add(TowerPrefab("Skill_Bomb", 501, EFeatureTower.Skill_Bomb, ETowerFuntion.NULL, Shot.None));
            return library;
        }

        /// <summary>A tower: Tower and its selection box on the tower layer; its level prefab, ghost and shot are separate prefabs.</summary>
        internal static Tower TowerPrefab(string name, int elfId, EFeatureTower feature, ETowerFuntion function, Shot shot)
        {
            TowerPlacementGhost ghost = Engine.Prefab(null, go =>
            {
                go.name = name + "Ghost";
                TowerPlacementGhost g = go.AddComponent<TowerPlacementGhost>();
                g.ghostRenderer = Renderer(go);
                g.validMaterial = new Material();
                g.invalidMaterial = new Material();
                // Same 6x4x6 size as the tower's box, but centred on the pivot instead of 2 units
                // up.
                go.AddComponent<BoxCollider>().size = new Vector3(6f, 4f, 6f);
                g.attackArea = B.Obj("AttackArea", go.transform);
                g.attackArea.SetActive(false);
            }).GetComponent<TowerPlacementGhost>();
            TowerLevel level = LevelPrefab(name, ghost, shot);
            return Engine.Prefab(null, go =>
            {
                go.name = name;
                go.layer = TowerLayer;
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.size = new Vector3(6f, 4f, 6f);
                box.center = new Vector3(0f, 2f, 0f);
                Tower tower = go.AddComponent<Tower>();
                tower.towerName = name;
                tower.ElfId = elfId;
                // Each tower occupies a single grid cell.
                tower.dimensions = new Core.Utilities.IntVector2(1, 1);
                tower.towerFeature = feature;
                tower.eTowerFuntion = function;
                // A bit mask with only the enemy layer set; a layer of 8, for example, gives 256.
                tower.enemyLayerMask = 1 << EnemyLayer;
                Set(tower, "towerLevel", level);
            }).GetComponent<Tower>();
        }

        /// <summary>The level object made under a tower: bodies, level label and border, the Standing/Attack animator, and the
        /// attack (AttackAffector, Targetter and launcher) firing from FirePoint.</summary>
        private static TowerLevel LevelPrefab(string name, TowerPlacementGhost ghost, Shot shot)
        {
            return Engine.Prefab(null, go =>
            {
                go.name = name + "Level";
                TowerLevel level = go.AddComponent<TowerLevel>();
                level.towerGhostPrefab = ghost;
                level.UpgradeEffectPrefab = Effect(null);
                level.Body = B.Obj("Body", go.transform);
                Renderer(level.Body);
                level.AttackBody = B.Obj("AttackBody", go.transform);
                Renderer(level.AttackBody);
                level.AttackBody.SetActive(false);
                level.canPlaceMesh = Renderer(B.Obj("CanPlace", go.transform));
                // The level label floats 5 units above the tower.
                level.LevelText = B.Obj("LevelText", go.transform, new Vector3(0f, 5f, 0f)).AddComponent<TextMeshPro>();
                level.ActionAnimator = go.AddComponent<Animator>();
                // The int parameter ActionState selects Standing (1 s) or Attack (0.5 s).
                level.ActionAnimator.runtimeAnimatorController = new RuntimeAnimatorController
                {
                    animationClips = new[] { Clip("Standing", 1f), Clip("Attack", 0.5f) }
                }.MapInt("ActionState", (int)TowerActionState.Standing, "Standing").MapInt("ActionState", (int)TowerActionState.Attack, "Attack");
                Set(level, "levelBorder", B.Obj("LevelBorder", go.transform).AddComponent<SpriteRenderer>());
                Set(level, "buffPS", Particle("BuffPS", go.transform));
                Set(level, "sprites", new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() });
                GameObject attack = B.Obj("Attack", go.transform);
                Targetter targetter = attack.AddComponent<Targetter>();
                // Skill towers stop after this step, so they keep the 60-unit Targetter but never
                // get an AttackAffector, launcher or projectile.
                targetter.radius = 60f;
                if (shot == Shot.None)
                {
                    return;
                }
                AttackAffector affector = attack.AddComponent<AttackAffector>();
                affector.towerLevel = level;
                affector.towerTargetter = targetter;
                // A single fire point at (0, 3, 1) from the Attack object.
                affector.projectilePoints = new[] { B.Obj("FirePoint", attack.transform, new Vector3(0f, 3f, 1f)).transform };
                affector.projectile = Projectile(name, shot);
                // Shot.None has already returned, so default only ever sees Ballistic.
                switch (shot)
                {
                    case Shot.Hitscan:
                        attack.AddComponent<HitscanLauncher>().fireParticleObj = Effect(null);
                        break;
                    case Shot.Homing:
                        attack.AddComponent<HomingLauncher>();
                        break;
                    default:
                        attack.AddComponent<BallisticLauncher>();
                        break;
                }
            }).GetComponent<TowerLevel>();
        }

        /// <summary>The shot: Damager and BallisticAttack, plus what the launcher moves (a ballistic shot finds its target on
        /// the enemy layer where it lands).</summary>
        private static GameObject Projectile(string name, Shot shot)
        {
            return Engine.Prefab(null, go =>
            {
                go.name = name + "Shot";
                go.AddComponent<Damager>();
                // Every shot carries Damager and BallisticAttack, whatever its kind.
                go.AddComponent<BallisticAttack>();
                switch (shot)
                {
                    case Shot.Hitscan:
                        go.AddComponent<HitscanAttack>();
                        break;
                    case Shot.Homing:
                        go.AddComponent<HomingLinearProjectile>().startSpeed = 40f;
                        break;
                    default:
                        BallisticProjectile ballistic = go.AddComponent<BallisticProjectile>();
                        // A fixed 45-degree launch under gravity 60. On landing the shot looks for
                        // enemies within radius 3 on the enemy layer.
                        ballistic.fireMode = BallisticFireMode.UseLaunchAngle;
                        ballistic.firingAngle = 45f;
                        ballistic.gravity = 60f;
                        ballistic.hitRadius = 3f;
                        ballistic.hitMask = 1 << EnemyLayer;
                        break;
                }
            });
        }
    }
}
