/*
 * Registers the Endless2D prefabs. RegisterPrefabs covers those requested by Resources path:
 * enemies, bosses, effects and the buff and tutorial prefabs. GridPrefabs and GameUIPrefabs build
 * unnamed prefabs and store them straight into fields of the grid and the game UI. The blood bar
 * is built first because every enemy prefab captures it. RegisterTutorialPrefabs is a partial
 * method, so its call disappears when no part implements it.
 */
using StandIn;
using TeldeVio;
using TMPro;
using TowerDefense.Agents;
using TowerDefense.Towers.Placement;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>The prefabs of "Endless2D": those Resources.Load asks for, and those the scene's fields hold.</summary>
    public static partial class Endless2DScene
    {
        public static void RegisterPrefabs()
        {
            // One blood bar prefab is shared by all four enemy types.
            AgentBlood blood = Engine.Prefab(null, go =>
            {
                go.name = "AgentBlood";
                go.AddComponent<AgentBlood>().BloodImg = B.Ui<Image>("Blood", go.transform, 0, 0, 60, 8);
            }, true).GetComponent<AgentBlood>();
            foreach (int id in new[] { 101, 102, 103, 104 })
            {
                // Registers paths "Prefabs/Enemies/101" to "Prefabs/Enemies/104", all with the
                // same body.
                Engine.Prefab("Prefabs/Enemies/" + id, go =>
                {
                    AttackingAgent agent = EnemyBody<AttackingAgent>(go);
                    agent.bloodBarPrefab = blood;
                    agent.hitEffect = Particle("HitEffect", go.transform);
                    agent.fireSkillHitEffect = Particle("FireSkillHit", go.transform);
                    agent.woodAimEffect = B.Obj("WoodAim", go.transform);
                    // The wood aim object starts inactive.
                    agent.woodAimEffect.SetActive(false);
                });
            }
            for (int id = 1; id <= 3; id++)
            {
                Engine.Prefab("Prefabs/Boss/Boss_" + id, go =>
                {
                    Renderer(go);
                    // The int parameter State selects the clip: Summon lasts 1.5 s and the other
                    // three 1 s.
                    go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
                    {
                        animationClips = new[] { Clip("Boss_Standing", 1f), Clip("Boss_Summon", 1.5f), Clip("Boss_Death", 1f), Clip("Boss_Skill", 1f) }
                    }.MapInt("State", (int)EndlessBossActionState.Standing, "Boss_Standing")
                     .MapInt("State", (int)EndlessBossActionState.Summon, "Boss_Summon")
                     .MapInt("State", (int)EndlessBossActionState.Death, "Boss_Death")
                     .MapInt("State", (int)EndlessBossActionState.Skill, "Boss_Skill");
                });
            }
            foreach (int bg in new[] { 1, 2 })
            {
                // String concatenation gives "EndlessFaZhen11" and "EndlessFaZhen22".
                Effect("UI/Endless/Tunel/EndlessFaZhen" + bg + bg);
            }
            Engine.Prefab("Prefabs/BuyMesh", go => Renderer(go));
            RegisterBossSkillPrefabs();
            foreach (int elf in new[] { 101, 201, 301, 401, 501 })
            {
                // These are the five elf ids that BuildTowerLibrary gives its towers.
                Effect("UI/DengChang_" + elf);
            }
            BuffPrefabs();
            RegisterTutorialPrefabs();
        }

        /// <summary>GuideFile/RectGuidance_Panel and the like, registered by the tutorial's scene file.</summary>
        static partial void RegisterTutorialPrefabs();

        /// <summary>An enemy's body: the agent on a nav agent, hit by shots through a box on the enemy layer.</summary>
        private static T EnemyBody<T>(GameObject go) where T : Agent
        {
            // The 3x3x3 box is centred at y 1.5, so it spans from the pivot up to 3 units.
            go.layer = EnemyLayer;
            Renderer(go);
            go.AddComponent<NavMeshAgent>();
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(3f, 3f, 3f);
            box.center = new Vector3(0f, 1.5f, 0f);
            return go.AddComponent<T>();
        }

        /// <summary>The grid's tile, cell health bar, wait-buy button and gauge prefabs.</summary>
        private static void GridPrefabs(TowerPlacementGridEndless grid)
        {
            // The same tile prefab serves both the mobile and the standard field.
            grid.placementTilePrefabMobile = grid.placementTilePrefab = Engine.Prefab(null, go =>
            {
                go.name = "PlacementTile";
                PlacementTile tile = go.AddComponent<PlacementTile>();
                tile.tileRenderer = Renderer(B.Obj("Tile", go.transform));
                // The overlays sit 0.1 and 0.2 above the tile so each layer stays above the one
                // beneath it.
                tile.canPlaceRenderer = Renderer(B.Obj("CanPlace", go.transform, new Vector3(0f, 0.1f, 0f)));
                tile.towerVSRenderer = Renderer(B.Obj("TowerShadow", go.transform, new Vector3(0f, 0.2f, 0f)));
                tile.emptyMaterial = new Material();
                tile.filledMaterial = new Material();
                tile.waitBuyMat = new Material();
                tile.openMat = new Material();
                tile.destroyedMat = new Material();
                tile.canPlaceMat = new Material();
                tile.canNotPlaceMat = new Material();
                tile.selectMat = new Material();
                tile.towerVSMat = new Material();
                tile.fire = new Texture();
                tile.wood = new Texture();
                tile.water = new Texture();
                tile.myOpenPS = Particle("OpenPS", go.transform);
                tile.myPutPS = Particle("PutPS", go.transform);
                tile.myDragSelectPS = B.Obj("DragSelectPS", go.transform);
                // The drag-select object starts inactive.
                tile.myDragSelectPS.SetActive(false);
            }).GetComponent<PlacementTile>();
            grid.towerBloodUIPrefab = Engine.Prefab(null, go =>
            {
                go.name = "TowerBlood";
                go.AddComponent<TowerBloodVis>().bgImage = B.Ui<Image>("Bg", go.transform, 0, 0, 8, 1);
            }, true);
            grid.waitBuyBtnPrefab = Engine.Prefab(null, go =>
            {
                go.name = "WaitBuyBtn";
                EndlessTowerGridOpen open = go.AddComponent<EndlessTowerGridOpen>();
                open.mImage = go.AddComponent<Image>();
                Engine.Wire(go.AddComponent<Button>().onClick, (UnityAction)open.OnClick);
                open.cashText = B.Tmp("cashText", go.transform, "", 0, 0);
            }, true);
            grid.towerBulletUIPrefab = Engine.Prefab(null, go =>
            {
                go.name = "BulletUI";
                // The bullet, energy and freeze gauges all use a 1 by 4 Progress image.
                go.AddComponent<BulletUICtl>().ProgressImg = B.Ui<Image>("Progress", go.transform, 0, 0, 1, 4);
            }, true);
            grid.towerEnergyUIPrefab = Engine.Prefab(null, go =>
            {
                go.name = "EnergyUI";
                go.AddComponent<EnergyUICtl>().ProgressImg = B.Ui<Image>("Progress", go.transform, 0, 0, 1, 4);
            }, true);
            grid.FreezeBreathChargePrefab = Engine.Prefab(null, go =>
            {
                go.name = "FreezeBreathUI";
                FreezeBreath freeze = go.AddComponent<FreezeBreath>();
                freeze.ProgressImg = B.Ui<Image>("Progress", go.transform, 0, 0, 1, 4);
                freeze.FreezeJet = Effect(null);
            }, true);
            // The effects are named after creation so the two can be told apart in the hierarchy
            // and by Commands paths.
            grid.energyEffectPrefab = Effect(null);
            grid.energyEffectPrefab.name = "EnergyEffect";
            grid.FreezeBreathChargeEffect = Effect(null);
            grid.FreezeBreathChargeEffect.name = "FreezeBreathEffect";
        }

        /// <summary>EndlessGameUI's damage texts and words (TextMoveDoTween) and its tower effects.</summary>
        private static void GameUIPrefabs(EndlessGameUI gameUI)
        {
            gameUI.bloodText = BloodText("BloodText");
            gameUI.bloodPoison = BloodText("BloodPoison");
            gameUI.bloodCrit = BloodText("BloodCrit");
            gameUI.SlowDownWord = Word("SlowDownWord");
            gameUI.CritWord = Word("CritWord");
            gameUI.FrostWord = Word("FrostWord");
            gameUI.RestrainWord = Word("RestrainWord");
            gameUI.TowerUpgradeEffectPrefab = Effect(null);
            gameUI.TowerAppearEffectPrefab = Effect(null);
            gameUI.TowerUpgradeEffectPrefabGuide = Effect(null);
            gameUI.TowerAppearEffectPrefabGuide = Effect(null);
            gameUI.fireAppearEffect1 = Effect(null);
            gameUI.waterAppearEffect1 = Effect(null);
            gameUI.woodAppearEffect1 = Effect(null);
        }

        /// <summary>
        /// The TextMeshProUGUI lives on the same object as the TextMoveDoTween that moves it.
        /// </summary>
        private static TextMoveDoTween BloodText(string name)
        {
            return Engine.Prefab(null, go =>
            {
                go.name = name;
                go.AddComponent<TextMoveDoTween>().bloodText = go.AddComponent<TextMeshProUGUI>();
            }, true).GetComponent<TextMoveDoTween>();
        }

        /// <summary>A floating word: an image whose TextMoveDoTween moves that same image.</summary>
        private static Image Word(string name)
        {
            return Engine.Prefab(null, go =>
            {
                go.name = name;
                Image image = go.AddComponent<Image>();
                // The same string is both the object's name and the name handed to Set, so
                // renaming one renames the other.
                Set(go.AddComponent<TextMoveDoTween>(), name, image);
            }, true).GetComponent<Image>();
        }

        /// <summary>The game-over animation EndlessUIStart shows: a background and four images rising.</summary>
        private static GameObject GameOverPanelPrefab()
        {
            // The four images are named Image1 to Image4 and all start at (0, -200), below the
            // centre.
            return Engine.Prefab(null, go =>
            {
                go.name = "GameOverPanel";
                GameOverPanel panel = go.AddComponent<GameOverPanel>();
                Set(panel, "bg", B.Ui<Image>("Bg", go.transform, 0, 0, 1080, 1920));
                var images = new System.Collections.Generic.List<Image>();
                for (int i = 0; i < 4; i++)
                {
                    images.Add(B.Ui<Image>("Image" + (i + 1), go.transform, 0, -200));
                }
                Set(panel, "imgList", images);
            }, true);
        }
    }
}
