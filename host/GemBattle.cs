using System.Collections.Generic;
using Core.Input;
using Core.Utilities;
using StandIn;
using TeldeVio;
using TMPro;
using TowerDefense.Agents;
using TowerDefense.Agents.Data;
using TowerDefense.Economy;
using TowerDefense.Input;
using TowerDefense.Level;
using TowerDefense.Nodes;
using TowerDefense.Towers;
using TowerDefense.Towers.Data;
using TowerDefense.Towers.Placement;
using TowerDefense.UI;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Host.Build;
using E = Host.Endless2DScene;

namespace Host
{
    /// <summary>The GemBattle scene "GemBattle", as its scene file holds it: the player's board (PlayerBoard, tag PlaceTower) at the
    /// bottom against the AI's (OpponentBoard, tag PlaceTowerOpponent) at the top, each 5 x 3 cells of 10 units whose columns are
    /// the lanes. The player's attack row is row 2, the AI's row 0; each side's enemies walk its lanes from the middle to the home
    /// base on its attack cell. "SceneCamera3D" (GameUI and its mouse input) looks straight down as in Endless2D: a point's screen
    /// position is x = 540 + 13.86 * wx, y = 960 + 13.86 * (wz - 20); the player's cell (x, y) is at world (-20 + 10x, -35 + 10y).</summary>
    public static class GemBattleScene
    {
        public static readonly Vector3 PlayerOrigin = new Vector3(-25f, 0f, -40f), OpponentOrigin = new Vector3(-25f, 0f, 50f);
        public const float PlayerStartZ = 15f, OpponentStartZ = 25f, Cell = 10f;
        public const int Hearts = 3;
        public static readonly int[] ElfIds = { 101, 105, 109 };

        public static void Build()
        {
            B.Obj("Root").AddComponent<ManagerRoot>();
            B.Obj("EventSystem").AddComponent<EventSystem>();
            B.Obj("BackCamera", null, new Vector3(0f, 200f, 20f)).AddComponent<Camera>().orthographic = true;
            foreach (int elf in ElfIds)
            {
                E.Effect("UI/ToBattle_" + elf);
            }

            Board("PlayerBoard", "PlaceTower", PlayerOrigin, false);
            Board("OpponentBoard", "PlaceTowerOpponent", OpponentOrigin, true);
            List<AgentConfiguration> monsters = Monsters();

            GameObject managers = B.Obj("LevelManager");
            LevelManager level = managers.AddComponent<LevelManager>();
            level.towerLibrary = Library();
            level.startingCurrency = 300;
            level.currencyGainer = new CurrencyGainer { gainAmount = 10, gainInterval = 1f };
            level.playerHomeBases = Lanes("PlayerLanes", managers.GetComponent<WaveManager>(), monsters, false);
            managers.AddComponent<AgentInsManager>();
            managers.AddComponent<EndlessBuffManager>(); // read unconditionally by the towers' attack code; holds no buff here

            GameObject opponentObj = B.Obj("OpponentMgr");
            OpponentMgr opponent = opponentObj.AddComponent<OpponentMgr>();
            opponent.startingCurrency = 300;
            opponent.waveManager = opponentObj.AddComponent<WaveManager>();
            Lanes("OpponentLanes", opponent.waveManager, monsters, true);

            WaveLines();
            Button buy = Hud();
            Camera3D(buy);
        }

        /// <summary>SceneCamera3D: the camera GameUI casts its rays through, with the mouse input that drags towers.</summary>
        private static void Camera3D(Button buy)
        {
            GameObject cam = B.Obj("SceneCamera3D", null, new Vector3(0f, 120f, 20f));
            cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            cam.AddComponent<Camera>();
            cam.AddComponent<ViewPortAdj>();
            cam.AddComponent<InputController>();
            GameUI gameUI = cam.AddComponent<GameUI>();
            gameUI.placementAreaMask = 1 << E.PlacementLayer;
            gameUI.ghostWorldPlacementMask = 1 << E.PlacementLayer;
            gameUI.towerSelectionLayer = 1 << E.TowerLayer;
            gameUI.waveLineMask = 1 << E.WaveLineLayer;
            gameUI.battleAreaMask = 1 << E.BattleAreaLayer;
            gameUI.randomTowerBtn = buy;
            gameUI.bloodText = BloodText("BloodText");
            gameUI.bloodPoison = BloodText("BloodPoison");
            gameUI.bloodCrit = BloodText("BloodCrit");
            gameUI.TowerUpgradeEffect = E.Effect(null);
            gameUI.TowerAppearEffect = E.Effect(null);
            gameUI.buildInfoUI = B.Ui<BuildInfoUI>("BuildInfoUI", buy.transform.parent, 540, 700, 600, 300);
            gameUI.buildInfoUI.gameObject.SetActive(false);
            cam.AddComponent<TowerDefenseKeyboardMouseInput>();
            cam.AddComponent<TowerDefenseInputSchemeSwitcher>();
        }

        /// <summary>A board: TowerPlacementGrid, the player's on the placement layer that the player's drags place on. Each side's attack cells wait behind buy buttons
        /// (PlayerBoard/WaitBuyBtn(Clone), OpponentBoard/WaitBuyBtn(Clone), column 0 first); the AI places its towers on its open cells.</summary>
        private static void Board(string name, string tag, Vector3 origin, bool opponent)
        {
            GameObject go = B.Obj(name, null, origin);
            go.tag = tag;
            if (!opponent) go.layer = E.PlacementLayer;
            TowerPlacementGrid grid = go.AddComponent<TowerPlacementGrid>();
            grid.dimensions = new Core.Utilities.IntVector2(5, 3);
            grid.gridSize = Cell;
            grid.opponent = opponent;
            grid.waitBuyBtnPrefab = Engine.Prefab(null, b =>
            {
                b.name = "WaitBuyBtn";
                TowerGridOpen open = b.AddComponent<TowerGridOpen>();
                open.mImage = b.AddComponent<Image>();
                Button button = b.AddComponent<Button>();
                button.interactable = !opponent; // OpponentMgr presses the AI's buttons, the player cannot
                Engine.Wire(button.onClick, (UnityAction)open.OnClick);
                open.cashText = B.Tmp("cashText", b.transform, ((int)(opponent ? TowerPlacementGrid.GRID_OPENCASH_OPPO : TowerPlacementGrid.GRID_OPENCASH_SELF)).ToString(), 0, 0);
            }, true).GetComponent<TowerGridOpen>();
            grid.towerBloodUIPrefab = Engine.Prefab(null, b =>
            {
                b.name = "TowerBlood";
                b.AddComponent<TowerBloodVis>().bgImage = B.Ui<Image>("Bg", b.transform, 0, 0, 8, 1);
            }, true).GetComponent<TowerBloodVis>();
            grid.towerBulletUIPrefab = Engine.Prefab(null, b => b.AddComponent<BulletUICtl>().ProgressImg = B.Ui<Image>("Progress", b.transform, 0, 0, 1, 4), true).GetComponent<BulletUICtl>();
            grid.towerEnergyUIPrefab = Engine.Prefab(null, b => b.AddComponent<EnergyUICtl>().ProgressImg = B.Ui<Image>("Progress", b.transform, 0, 0, 1, 4), true).GetComponent<EnergyUICtl>();
            grid.FreezeBreathChargePrefab = Engine.Prefab(null, b =>
            {
                FreezeBreath freeze = b.AddComponent<FreezeBreath>();
                freeze.ProgressImg = B.Ui<Image>("Progress", b.transform, 0, 0, 1, 4);
                freeze.FreezeJet = E.Effect(null);
            }, true).GetComponent<FreezeBreath>();
            grid.energyEffectPrefab = E.Effect(null);
            grid.FreezeBreathChargeEffect = E.Effect(null);
        }

        /// <summary>The gem towers: fire (gem 101), water (105) and wood (109), each summoning its race's monsters onto the other board;
        /// then the two skill towers (as in Endless2D), cast on a lane or the battle area.</summary>
        private static TowerLibrary Library()
        {
            TowerLibrary library = ScriptableObject.CreateInstance<TowerLibrary>();
            library.Add(E.TowerPrefab("FireGem", ElfIds[0], EFeatureTower.NULL, ETowerFuntion.NULL, E.Shot.Hitscan));
            library.Add(E.TowerPrefab("WaterGem", ElfIds[1], EFeatureTower.NULL, ETowerFuntion.NULL, E.Shot.Homing));
            library.Add(E.TowerPrefab("WoodGem", ElfIds[2], EFeatureTower.NULL, ETowerFuntion.NULL, E.Shot.Ballistic));
            library.Add(E.TowerPrefab("Skill_Fire", 401, EFeatureTower.Skill_Fire, ETowerFuntion.NULL, E.Shot.None));
            library.Add(E.TowerPrefab("Skill_Bomb", 501, EFeatureTower.Skill_Bomb, ETowerFuntion.NULL, E.Shot.None));
            return library;
        }

        /// <summary>The Wave configuration slots: 0 the table's plain monster, 1-3 the monsters of the fire, water and wood gems
        /// (by the gem's fid), 6 the boss.</summary>
        private static List<AgentConfiguration> Monsters()
        {
            AgentConfiguration plain = Config(Enemy("Monster", 3f));
            return new List<AgentConfiguration>
            {
                plain, Config(Enemy("FireMonster", 3f)), Config(Enemy("WaterMonster", 3f)), Config(Enemy("WoodMonster", 3f)), plain, plain,
                Config(Enemy("Boss", 6f))
            };
        }

        private static AgentConfiguration Config(Agent prefab)
        {
            AgentConfiguration config = ScriptableObject.CreateInstance<AgentConfiguration>();
            config.agentName = prefab.name;
            config.agentPrefab = prefab;
            return config;
        }

        /// <summary>An enemy: the agent on a nav agent, pooled (Wave takes it through its Poolable), hit through a box on the enemy layer, with the level bar GemBattle shows.</summary>
        private static Agent Enemy(string name, float size)
        {
            return Engine.Prefab(null, go =>
            {
                go.name = name;
                go.layer = E.EnemyLayer;
                E.Renderer(go);
                go.AddComponent<NavMeshAgent>();
                go.AddComponent<Poolable>();
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.size = new Vector3(size, size, size);
                box.center = new Vector3(0f, size / 2f, 0f);
                AttackingAgent agent = go.AddComponent<AttackingAgent>();
                agent.healthBar = B.Obj("HealthBar", go.transform).AddComponent<AgentHealthBar>();
                agent.healthBar.levelText = B.Obj("Level", agent.healthBar.transform).AddComponent<TextMeshPro>();
                agent.hitEffect = E.Particle("HitEffect", go.transform);
            }).GetComponent<Agent>();
        }

        /// <summary>Per lane of one side: a Wave whose start node in the middle leads to the home base on the side's attack cell. A
        /// lane spawns once a tower takes its column (waveInitStart false); bosses come on their table lanes all the same.</summary>
        private static PlayerHomeBase[] Lanes(string name, WaveManager waves, List<AgentConfiguration> monsters, bool opponent)
        {
            Transform root = B.Obj(name).transform;
            float startZ = opponent ? OpponentStartZ : PlayerStartZ;
            float homeZ = opponent ? OpponentOrigin.z + Cell / 2 : PlayerOrigin.z + 2.5f * Cell;
            var homes = new List<PlayerHomeBase>();
            waves.startNodeList = new List<Node>();
            waves.waveInitStart = new List<bool>();
            for (int i = 0; i < 5; i++)
            {
                float x = PlayerOrigin.x + (i + 0.5f) * Cell;
                Transform lane = B.Obj("Lane" + (i + 1), root).transform;
                Wave wave = lane.gameObject.AddComponent<Wave>();
                wave.agentConfigurationList = monsters;
                wave.spawnInstructions = new List<SpawnInstruction>();
                Node home = B.Obj("HomeBase", lane, new Vector3(x, 0f, homeZ)).AddComponent<Node>();
                home.bOpponentSide = opponent;
                PlayerHomeBase homeBase = home.gameObject.AddComponent<PlayerHomeBase>();
                homeBase.configuration.maxHealth = 1;
                homes.Add(homeBase);
                Node start = B.Obj("StartNode", lane, new Vector3(x, 0f, startZ)).AddComponent<Node>();
                start.bOpponentSide = opponent;
                start.gameObject.AddComponent<FixedNodeSelector>().linkedNodes.Add(home);
                waves.startNodeList.Add(start);
                waves.waveInitStart.Add(false);
                waves.waves.Add(wave);
            }
            return homes.ToArray();
        }

        /// <summary>WaveLines: the player's lane lines (on the wave-line layer, with WaveLineSelEffect) over the lanes between the
        /// player's board and the middle, the battle area between the boards (battle-area layer) and both sides' boss skulls
        /// (WaveLineSelMgr), and the AI's lane effects (WaveLineOpponentManager).</summary>
        private static void WaveLines()
        {
            WaveLineSelMgr lines = B.Obj("WaveLines").AddComponent<WaveLineSelMgr>();
            WaveLineOpponentManager oppo = B.Obj("OpponentWaveLines").AddComponent<WaveLineOpponentManager>();
            lines.skillFirePrefab = E.Effect(null);
            lines.skillFirePrefab.name = "SkillFire";
            lines.skillBombPrefab = E.Effect(null);
            lines.skillBombPrefab.name = "SkillBomb";
            float boardTop = PlayerOrigin.z + 3 * Cell;
            lines.battleAreaObject = E.Collider("BattleArea", lines.transform, new Vector3(0f, 0f, 20f), new Vector3(5 * Cell, 0f, OpponentOrigin.z - boardTop), E.BattleAreaLayer);
            lines.cdBossWarningPrefab = Engine.Prefab(null, go =>
            {
                go.name = "BossWarning";
                go.AddComponent<BossWarning>().countDownText = B.Tmp("CountDownText", go.transform, "", 0, 0);
            }, true);
            for (int i = 0; i < 5; i++)
            {
                float x = PlayerOrigin.x + (i + 0.5f) * Cell;
                GameObject line = Shown(E.Collider("WaveLine" + (i + 1), lines.transform, new Vector3(x, 0.1f, (boardTop + PlayerStartZ) / 2), new Vector3(Cell, 0f, PlayerStartZ - boardTop), E.WaveLineLayer));
                line.AddComponent<WaveLineSelEffect>().waveLineId = i;
                lines.waveLineList.Add(line);
                lines.selfSkullList.Add(Shown(B.Obj("SelfSkull" + (i + 1), lines.transform, new Vector3(x, 0.2f, PlayerStartZ))));
                lines.oppoSkullList.Add(Shown(B.Obj("OppoSkull" + (i + 1), lines.transform, new Vector3(x, 0.2f, OpponentStartZ))));
                oppo.fireSkillStartPosList.Add(B.Obj("FireStart" + (i + 1), oppo.transform, new Vector3(x, 0f, OpponentStartZ)).transform);
            }
        }

        private static GameObject Shown(GameObject go)
        {
            E.Renderer(go);
            return go;
        }

        /// <summary>BattleMainUI: the countdown and clock (UIStart), both sides' hearts, enemy counts and the player's base health,
        /// the build sidebar and the buy button (BattleMainUI/TowerBuyBtn: RandomTower, TowerPrice, price in cashText).</summary>
        private static Button Hud()
        {
            Transform ui = B.Ui("BattleMainUI", null, 540, 960, 1080, 1920).transform;
            ui.gameObject.AddComponent<Canvas>();
            UIStart start = ui.gameObject.AddComponent<UIStart>();
            start.uiStartMssk = B.Ui<Image>("StartMask", ui, 540, 960, 1080, 1920);
            start.countDownTextNew = B.Tmp("CountDownText", ui, "", 540, 1000);
            start.timeTextNew = B.Tmp("TimeText", ui, "00:00", 540, 1860);
            start.timeTextNew.gameObject.SetActive(false);
            start.firstSpeedBg = B.Ui<Image>("FirstSpeedUp", ui, 540, 1100, 600, 120);
            start.firstSpeedCent = B.Ui<Image>("Text", start.firstSpeedBg.transform, 540, 1100, 500, 80);
            start.secondSpeedBg = B.Ui<Image>("SecondSpeedUp", ui, 540, 1100, 600, 120);
            start.secondSpeedCent = B.Ui<Image>("Text", start.secondSpeedBg.transform, 540, 1100, 500, 80);
            start.buildSideBar = B.Ui<BuildSidebar>("BuildSidebar", ui, 540, 700, 900, 200);

            HealthHeartState hearts = B.Ui<HealthHeartState>("Hearts", ui, 150, 960);
            hearts.selfHeartList = Images(B.Ui("Self", hearts.transform, 150, 60).transform, "Heart", Hearts, 60);
            hearts.oppoHeartList = Images(B.Ui("Opponent", hearts.transform, 150, 1860).transform, "Heart", Hearts, 1860);
            agentNumUI self = B.Ui<agentNumUI>("SelfEnemies", ui, 900, 60);
            self.listAgentImg = Images(self.transform, "Enemy", 10, 60);
            agentNumUI oppoNum = B.Ui<agentNumUI>("OpponentEnemies", ui, 900, 1860);
            oppoNum.opponent = true;
            oppoNum.listAgentImg = Images(oppoNum.transform, "Enemy", 10, 1860);
            PlayerBaseHealth baseHealth = B.Ui<PlayerBaseHealth>("BaseHealth", ui, 540, 60);
            baseHealth.display = B.Text("Text", baseHealth.transform, "", 540, 60);

            Button buy = B.Button("TowerBuyBtn", ui, null, 540, 160);
            buy.gameObject.AddComponent<TowerPrice>().baseTowerPrice = 10;
            RandomTower random = buy.gameObject.AddComponent<RandomTower>();
            random.randomBtn = buy;
            random.buyBtnLevelUp = new Sprite();
            random.cdTimeBg = B.Ui<Image>("CdTimeBg", buy.transform, 620, 200);
            random.cdTimeText = B.Tmp("CdTimeText", random.cdTimeBg.transform, "", 620, 200);
            B.Tmp("cashText", buy.transform, "10", 580, 130);
            Engine.Wire(buy.onClick, (UnityAction)random.onClick);
            B.Trigger(buy.gameObject, EventTriggerType.PointerDown, random.onRandomButtonDown);
            B.Trigger(buy.gameObject, EventTriggerType.PointerUp, random.onTouchExit);
            return buy;
        }

        private static List<Image> Images(Transform parent, string name, int count, float y)
        {
            var images = new List<Image>();
            for (int i = 0; i < count; i++)
            {
                images.Add(B.Ui<Image>(name + (i + 1), parent, parent.position.x + 60 * i, y, 50, 50));
            }
            return images;
        }

        private static TextMoveDoTween BloodText(string name)
        {
            return Engine.Prefab(null, go =>
            {
                go.name = name;
                go.AddComponent<TextMoveDoTween>().bloodText = go.AddComponent<TextMeshProUGUI>();
            }, true).GetComponent<TextMoveDoTween>();
        }
    }
}
