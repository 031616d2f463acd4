/*
 * Builds the endless-mode scene "Endless2D" in code: the root manager, two scene cameras, a 5 x 4
 * placement grid, the level manager with its helper managers, five lanes of nodes and colliders,
 * the boss, a skill ground and the whole UI tree under "UICamera". Build runs these steps in a
 * fixed order because later steps read what earlier ones made. Lanes needs the level manager's
 * lists and the wave manager on the same object. UICamera needs the boss controller. The layer
 * constants are used twice: once to tag colliders and once to build the UI's raycast masks, so
 * both uses stay in step. The small internal helpers at the end are shared with the scene's prefab
 * builders.
 */
using System.Collections.Generic;
using System.Reflection;
using Core.Input;
using Core.Utilities;
using StandIn;
using TeldeVio;
using TMPro;
using TowerDefense.Economy;
using TowerDefense.Input;
using TowerDefense.Level;
using TowerDefense.Nodes;
using TowerDefense.Towers.Placement;
using TowerDefense.UI;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>The endless mode scene "Endless2D", as its scene file holds it. The board: a 5 x 4 grid of 10-unit cells whose
    /// columns are the lanes; rows 0-1 wait, rows 2-3 attack. Enemies walk each lane from z 60 down to the row-3 cell, then the
    /// row-2 cell; "SceneCamera3D" looks straight down on it.</summary>
    public static partial class Endless2DScene
    {
        /// <summary>
        /// Each constant is a layer number given to the objects built here, and UICamera turns the
        /// same numbers into masks with 1 &lt;&lt; layer. For example, PlacementLayer 10 gives the
        /// mask 1024, so changing a number here moves both sides together.
        /// </summary>
        public const int TowerLayer = 9, PlacementLayer = 10, EnemyLayer = 11, WaveLineLayer = 12, BattleAreaLayer = 13;
        public const float Cell = 10f;
        /// <summary>
        /// Corner of the grid: with 5 x 4 cells of 10 units, the board spans x -25 to 25 and z -20
        /// to 20. A cell's centre is GridOrigin + (index + 0.5) * Cell, so lane centres fall at x
        /// -20, -10, 0, 10, 20, row 3 at z 15 and row 2 at z 5.
        /// </summary>
        public static readonly Vector3 GridOrigin = new Vector3(-25f, 0f, -20f);
        /// <summary>
        /// Start nodes sit at z 60 and end nodes at z 25, five units beyond the grid's far edge at
        /// z 20. Tunnels and wave lines are centred halfway, at z 42.5, and are 35 units long.
        /// </summary>
        public const float LaneStartZ = 60f, TunnelEndZ = 25f;

        public static void Build()
        {
            B.Obj("Root").AddComponent<ManagerRoot>();
            B.Obj("EventSystem").AddComponent<EventSystem>();
            // Orthographic camera high above the board at y 200; the Fitter added to it handles
            // sizing.
            Camera back = B.Obj("BackCamera", null, new Vector3(0f, 200f, 20f)).AddComponent<Camera>();
            back.orthographic = true;
            back.gameObject.AddComponent<Fitter>();
            GameObject scene3D = B.Obj("SceneCamera3D", null, new Vector3(0f, 120f, 20f));
            // A 90 degree turn about x points the camera's forward axis down the world's -y, so it
            // looks straight down on the board from y 120 over z 20.
            scene3D.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            scene3D.AddComponent<Camera>();
            scene3D.AddComponent<ViewPortAdj>();

            GameObject gridObj = B.Obj("TowerPlacementGrid", null, GridOrigin);
            gridObj.tag = "PlaceTower";
            gridObj.layer = PlacementLayer;
            TowerPlacementGridEndless grid = gridObj.AddComponent<TowerPlacementGridEndless>();
            // Five columns (the lanes) by four rows, each 10 units, which matches the 50 x 40 span
            // that GridOrigin assumes.
            grid.dimensions = new IntVector2(5, 4);
            grid.gridSize = Cell;
            grid.GridContainer = B.Obj("GridContainer", gridObj.transform);
            GridPrefabs(grid);

            GameObject managers = B.Obj("LevelManager");
            EndlessLevelManager level = managers.AddComponent<EndlessLevelManager>();
            level.CurrencyGainer = new CurrencyGainer();
            level.SelfPlacementArea = grid;
            level.TowerLibrary = BuildTowerLibrary();
            // The EndlessWaveManager is fetched from the LevelManager object after
            // EndlessLevelManager is added; Lanes fills its TunelList and waves.
            Lanes(level, managers.GetComponent<EndlessWaveManager>());
            AgentInsManager agents = managers.AddComponent<AgentInsManager>();
            // Effect builds a root whose child holds the particle system, so
            // GetComponentInChildren is needed to reach that child.
            agents.centMovEffect = Effect(null).GetComponentInChildren<ParticleSystem>();
            agents.lightBoltFx = Effect(null);
            agents.lightHitFx = Effect(null);
            agents.posResetFx = Effect(null);
            managers.AddComponent<EndlessBossSkillManager>();
            managers.AddComponent<EndlessBuffManager>();
            managers.AddComponent<EndlessDropManager>();

            // The boss stands at z 75, beyond the lanes' start nodes at z 60.
            GameObject boss = B.Obj("Boss", null, new Vector3(0f, 0f, 75f));
            EndlessBossCtrl bossCtrl = boss.AddComponent<EndlessBossCtrl>();
            B.Obj("BuyButtonContainer").AddComponent<Canvas>();
            B.Obj("ParticleSystemObject");
            // Raised 0.05 above y 0 and centred at z 40, over the lane region beyond the grid.
            GameObject ground = B.Obj("SkillGround", null, new Vector3(0f, 0.05f, 40f));
            ground.AddComponent<MeshRenderer>().material = new Material();
            ground.AddComponent<SkillGround>();

            // The boss controller is passed on so the boss HUD can give it its skill title image.
            UICamera(bossCtrl);
            Rewards(managers.GetComponent<EndlessDropManager>());
        }

        /// <summary>Per lane: EndlessWave with its start node (switching between the two home bases of the lane's attack
        /// cells), the tunnel end node, the tunnel and the lane line.</summary>
        private static void Lanes(EndlessLevelManager level, EndlessWaveManager waves)
        {
            GameObject lanes = B.Obj("Lanes");
            var homeBases = new List<PlayerHomeBase>();
            level.StartingNodeList = new List<Node>();
            level.EndNodeList = new List<Node>();
            waves.TunelList = new List<MeshRenderer>();
            GameObject lineRoot = B.Obj("WaveLines");
            EndlessWaveLineManager lines = lineRoot.AddComponent<EndlessWaveLineManager>();
            lines.skillFirePrefab = Effect(null);
            lines.skillBombPrefab = Effect(null);
            lines.bufStopMovePrefab = Effect(null);
            // A flat box centred at z 40 with size 50 x 0 x 40, covering x -25 to 25 and z 20 to
            // 60: the whole lane area between the grid's far edge and the start nodes, on
            // BattleAreaLayer for the UI's battleAreaMask.
            lines.battleAreaObject = Collider("BattleArea", lineRoot.transform, new Vector3(0f, 0f, 40f), new Vector3(50f, 0f, 40f), BattleAreaLayer);
            for (int i = 0; i < 5; i++)
            {
                // Lane centre: for i = 0, -25 + 0.5 * 10 = -20; for i = 4, -25 + 4.5 * 10 = 20.
                float x = GridOrigin.x + (i + 0.5f) * Cell;
                GameObject lane = B.Obj("Lane" + (i + 1), lanes.transform);
                EndlessWave wave = lane.AddComponent<EndlessWave>();
                // WaveLineId counts from 1, while the WaveLineSelEffect below gets the 0-based
                // index i.
                wave.WaveLineId = i + 1;
                // Front base at z -20 + 35 = 15 (row 3), back base at z 5 (row 2). They are added
                // as front, then back, so HomeBases ends with lane i's pair at indices 2i and 2i +
                // 1.
                PlayerHomeBase front = HomeBase("HomeBase3", lane.transform, new Vector3(x, 0f, GridOrigin.z + 3.5f * Cell));
                PlayerHomeBase back = HomeBase("HomeBase2", lane.transform, new Vector3(x, 0f, GridOrigin.z + 2.5f * Cell));
                homeBases.Add(front);
                homeBases.Add(back);
                Node start = B.Obj("StartNode", lane.transform, new Vector3(x, 0f, LaneStartZ)).AddComponent<Node>();
                // The selector links the start node only to the front (row-3) node;
                // EndlessSwitchHomeBase gets both nodes so it can switch the target between them.
                start.gameObject.AddComponent<FixedNodeSelector>().linkedNodes.Add(front.GetComponent<Node>());
                start.gameObject.AddComponent<EndlessSwitchHomeBase>().AllHomeBase = new[] { front.GetComponent<Node>(), back.GetComponent<Node>() };
                wave.StartingNode = start;
                level.StartingNodeList.Add(start);
                // The starting and end node lists are filled in lane order, so index i in each
                // belongs to lane i + 1.
                level.EndNodeList.Add(B.Obj("EndNode", lane.transform, new Vector3(x, 0f, TunnelEndZ)).AddComponent<Node>());
                GameObject tunnel = B.Obj("Tunnel", lane.transform, new Vector3(x, 0f, (LaneStartZ + TunnelEndZ) / 2));
                // TunelList and waves are appended in the same loop, keeping them index-aligned
                // with the node lists.
                waves.TunelList.Add(Renderer(tunnel));
                waves.waves.Add(wave);

                // Box centred at y 0.1 over the lane, 10 wide and 60 - 25 = 35 long, on
                // WaveLineLayer so the UI's waveLineMask picks out which lane was touched.
                GameObject line = Collider("WaveLine" + (i + 1), lineRoot.transform, new Vector3(x, 0.1f, (LaneStartZ + TunnelEndZ) / 2), new Vector3(Cell, 0f, LaneStartZ - TunnelEndZ), WaveLineLayer);
                Renderer(line);
                line.AddComponent<WaveLineSelEffect>().waveLineId = i;
                lines.waveLineList.Add(line);
            }
            // Built only after the loop, so it holds all ten bases, two per lane.
            level.HomeBases = homeBases.ToArray();
        }

        private static PlayerHomeBase HomeBase(string name, Transform parent, Vector3 position)
        {
            GameObject go = B.Obj(name, parent, position);
            go.AddComponent<Node>();
            PlayerHomeBase home = go.AddComponent<PlayerHomeBase>();
            // Each home base starts with a maximum health of 3.
            home.configuration.maxHealth = 3;
            return home;
        }

        /// <summary>UICamera: the HUD (EndlessGameUI and its input), the bottom panel, the boss HUD, the texts and blood bars,
        /// the countdown (EndlessUIStart), the buff choice, and the tutorial and GM panels.</summary>
        private static void UICamera(EndlessBossCtrl bossCtrl)
        {
            // Placed at z -100, away from the board the scene cameras look at.
            GameObject ui = B.Obj("UICamera", null, new Vector3(0f, 0f, -100f));
            ui.AddComponent<Camera>().orthographic = true;
            ui.AddComponent<InputController>();
            EndlessGameUI gameUI = ui.AddComponent<EndlessGameUI>();
            // The placement and ghost masks both test PlacementLayer, which the grid object was
            // given in Build.
            gameUI.placementAreaMask = 1 << PlacementLayer;
            gameUI.ghostWorldPlacementMask = 1 << PlacementLayer;
            gameUI.towerSelectionLayer = 1 << TowerLayer;
            gameUI.waveLineMask = 1 << WaveLineLayer;
            gameUI.battleAreaMask = 1 << BattleAreaLayer;
            GameUIPrefabs(gameUI);
            ui.AddComponent<EndlessTowerDefenseKeyboardMouseInput>();
            ui.AddComponent<EndlessTowerDefenseInputSchemeSwitcher>();

            Transform mainUI = B.Ui("MainUI", ui.transform, 540, 960, 1080, 1920).transform;
            mainUI.gameObject.AddComponent<Canvas>();
            // The boss HUD is built first, so it is the first child of MainUI.
            BossHud(mainUI, bossCtrl);
            B.Ui("BloodUI", mainUI, 540, 960, 1080, 1920);
            B.Ui("TextPanel", mainUI, 540, 960, 1080, 1920);
            EndlessScoreManager score = B.Ui("Score", mainUI, 900, 1850).AddComponent<EndlessScoreManager>();
            score.ScoreText = B.Text("ScoreText", score.transform, "", 900, 1850);

            Transform bottom = B.Ui("BottomCanvas", ui.transform, 540, 960, 1080, 1920).transform;
            bottom.gameObject.AddComponent<Canvas>();
            Transform panel = B.Ui("Panel", bottom, 540, 200, 1080, 400).transform;
            BuyButton(panel);
            Currency(panel);
            // The fire-skill background sits inside an "Energy" object on the bottom panel.
            Transform fireSkill = B.Ui("FireSkillBg", B.Ui("Energy", panel, 900, 150).transform, 900, 150).transform;
            Button skillBtn = B.Button("SkillBtn", fireSkill, null, 900, 150);
            TextMeshProUGUI skillCount = B.Tmp("SkillCount1", fireSkill, "0", 950, 200);
            // BuffPreview hands back previewBtn, which BuffSelect needs, so it must run before
            // BuffSelect below.
            BuffPreview(panel, out Transform previewBtn);
            ObtainedProps(panel);

            Transform top = B.Ui("TopCanvas", ui.transform, 540, 960, 1080, 1920).transform;
            top.gameObject.AddComponent<Canvas>();
            EndlessUIStart start = top.gameObject.AddComponent<EndlessUIStart>();
            start.countDownText = B.Tmp("CountDownText", top);
            start.uiMask = B.Ui<Image>("UIMask", top, 540, 960, 1080, 1920).gameObject;
            start.darkGround = B.Ui<Image>("DarkGround", top, 540, 960, 1080, 1920).gameObject;
            // The dark ground starts hidden.
            start.darkGround.SetActive(false);
            start.gameOverPanel = GameOverPanelPrefab();
            // The skill button lives on the bottom panel, but its click and its count text are
            // driven by EndlessUIStart on the top canvas.
            Engine.Wire(skillBtn.onClick, (UnityEngine.Events.UnityAction)start.ReleaseFireSkill);
            start.skillCountText = skillCount;
            BuffSelect(top, previewBtn);
            GmPanel(top);

            Transform guideCanvas = B.Ui("GuideCanvas", ui.transform, 540, 960, 1080, 1920).transform;
            guideCanvas.gameObject.AddComponent<Canvas>();
            // The guide root is nested under GuideCanvas/Panel and starts inactive; GuideCtrl is
            // added to it while inactive.
            start.guide = B.Ui("GuideCtrl", B.Ui("Panel", guideCanvas, 540, 960, 1080, 1920).transform, 540, 960, 1080, 1920);
            start.guide.SetActive(false);
            start.guide.AddComponent<GuideCtrl>();
            // BuildGuide is a partial method. If no part of the class gives it a body, the call is
            // removed along with it.
            BuildGuide(start.guide);
        }

        /// <summary>The tutorial's contents under UICamera/GuideCanvas/Panel/GuideCtrl (inactive, woken for a newbie); filled in by the
        /// tutorial's own scene file.</summary>
        static partial void BuildGuide(GameObject guide);

        private static void BossHud(Transform mainUI, EndlessBossCtrl bossCtrl)
        {
            GameObject hud = B.Ui("BossHP", mainUI, 540, 1780, 800, 160);
            EndlessBossHPManager hp = hud.AddComponent<EndlessBossHPManager>();
            // The two HP images share one rectangle, so they stack.
            hp.HPImage1 = B.Ui<Image>("HPImage1", hud.transform, 540, 1760, 700, 40);
            hp.HPImage2 = B.Ui<Image>("HPImage2", hud.transform, 540, 1760, 700, 40);
            hp.BossImage = B.Ui<Image>("BossImage", hud.transform, 180, 1780);
            hp.BossInfo = B.Text("BossInfo", hud.transform, "", 540, 1820);
            hp.WaveNumText = B.Tmp("WaveNumText", hud.transform, "", 860, 1820);
            hp.HPInfoText = B.Text("HPInfoText", hud.transform, "", 540, 1760);
            // The skill title image is parented to MainUI rather than the HP HUD, and it is handed
            // to the boss controller.
            bossCtrl.Title = B.Ui<Image>("BossSkillTitle", mainUI, 540, 1300, 600, 150);
        }

        /// <summary>UICamera/BottomCanvas/Panel/TowerBuyBtn: EndlessRandomTower with its price (TowerPrice, cashText).</summary>
        private static void BuyButton(Transform panel)
        {
            Button buy = B.Button("TowerBuyBtn", panel, null, 540, 150);
            // The base price of 10 matches the "10" first shown in cashText.
            buy.gameObject.AddComponent<TowerPrice>().baseTowerPrice = 10;
            EndlessRandomTower random = buy.gameObject.AddComponent<EndlessRandomTower>();
            random.randomBtn = buy;
            random.buyBtnLevelUp = new Sprite();
            // Assigned through Set by field name, which also reaches a non-public field.
            Set(random, "cashText", B.Tmp("cashText", buy.transform, "10", 580, 120));
            random.NormalDesc = B.Text("NormalDesc", buy.transform, "", 540, 180);
            random.SkillDesc = B.Text("SkillDesc", buy.transform, "", 540, 210);
            random.btnPS = Particle("BtnPS", buy.transform);
            random.needClickPS = Particle("NeedClickPS", buy.transform);
        }

        /// <summary>UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer: the gold count (EndlessCurrencyUI) and its "+N".</summary>
        private static void Currency(Transform panel)
        {
            // CurrencyContainer is nested inside a "Bottom" object on the panel.
            GameObject container = B.Ui("CurrencyContainer", B.Ui("Bottom", panel, 200, 150).transform, 200, 150, 300, 80);
            EndlessCurrencyUI currency = container.AddComponent<EndlessCurrencyUI>();
            currency.DisplayText = B.Tmp("CurrencyText", container.transform, "", 220, 150);
            Transform image = B.Ui<Image>("CurrencyImage", container.transform, 100, 150).transform;
            Particle("Particle System (6)", B.Ui("Effect_UI_JinBi_HuoDe", image, 100, 150).transform);
            Set(currency, "addCurrencyPrefab", Engine.Prefab(null, go => { go.name = "AddCurrency"; go.AddComponent<TextMeshProUGUI>(); }, true));
        }

        // ---- small pieces shared by the scene and its prefabs ----

        /// <summary>Sets a field the inspector sets, also a private [SerializeField] one.</summary>
        internal static void Set(object target, string field, object value)
        {
            // Walks from the runtime type up through its base types. DeclaredOnly looks at one
            // level at a time, which also finds private fields declared on a base class. The first
            // match, nearest the runtime type, is set. If no level has the field,
            // MissingFieldException is thrown. A value of the wrong type makes SetValue throw.
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new System.MissingFieldException(target.GetType().Name, field);
        }

        internal static MeshRenderer Renderer(GameObject go)
        {
            MeshRenderer r = go.AddComponent<MeshRenderer>();
            // Each call gets its own new material.
            r.material = new Material();
            return r;
        }

        internal static GameObject Collider(string name, Transform parent, Vector3 position, Vector3 size, int layer)
        {
            GameObject go = B.Obj(name, parent, position);
            go.layer = layer;
            // The box takes the given size as is; the callers here pass a zero height, so their
            // boxes are flat.
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        internal static ParticleSystem Particle(string name, Transform parent)
        {
            // Under a RectTransform it makes a UI object at the parent's x and y; otherwise it
            // makes a plain child object. Either way, the particle system's duration is 1 second.
            ParticleSystem ps = (parent is RectTransform ? B.Ui(name, parent, parent.position.x, parent.position.y) : B.Obj(name, parent)).AddComponent<ParticleSystem>();
            ParticleSystem.MainModule main = ps.main;
            main.duration = 1f;
            return ps;
        }

        /// <summary>An effect: an object whose first child plays a particle system (the code looks on the root, then the child).</summary>
        internal static GameObject Effect(string path)
        {
            // The path is passed through to Engine.Prefab, and the builder adds a child "Particle
            // System" under the root.
            return Engine.Prefab(path, go => Particle("Particle System", go.transform));
        }

        internal static AnimationClip Clip(string name, float length)
        {
            return new AnimationClip { name = name, length = length };
        }
    }
}
