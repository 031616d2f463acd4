using Core.Utilities;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>The tutorial of "Endless2D": GuideCtrl's panel (GuidePanelNew finds its parts by name), its mask prefab, and the cells
    /// the tutorial towers go to.</summary>
    public static partial class Endless2DScene
    {
        /// <summary>The cells of the wood, fire and water towers (EndlessUIStart.guideTowerPos), in the lanes of the tutorial levels.</summary>
        public static readonly IntVector2[] GuideTowerCells = { new IntVector2(2, 3), new IntVector2(1, 3), new IntVector2(3, 3) };

        /// <summary>Screen point of a grid cell's centre, as SceneCamera3D sees it.</summary>
        public static Vector2 CellScreenPoint(int x, int y)
        {
            return new Vector2(540f + 13.86f * (-20f + Cell * x), 960f + 13.86f * (-35f + Cell * y));
        }

        static partial void BuildGuide(GameObject guide)
        {
            Transform ui = guide.transform.root;
            ui.Find("TopCanvas").GetComponent<EndlessUIStart>().guideTowerPos = GuideTowerCells;
            // The skill count draws over the guide's mask until CloseSkillImage turns that off.
            ui.Find("BottomCanvas/Panel/Energy/FireSkillBg/SkillCount1").gameObject.AddComponent<Canvas>().overrideSorting = true;

            Transform g = guide.transform;
            // Stretched over the canvas: no inset (offsetMin 0).
            ((RectTransform)g).sizeDelta = Vector2.zero;
            guide.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
            B.Ui<Image>("OffectImage", g, 540, 960, 1080, 1920).color = new Color(0f, 0f, 0f, 0.4f);

            for (int i = 0; i < 3; i++)
            {
                Vector2 cell = CellScreenPoint(GuideTowerCells[i].x, GuideTowerCells[i].y);
                GuideSpot(B.Ui<Image>("Image_TowerPos" + (i == 0 ? "" : (i + 1).ToString()), g, cell.x, cell.y, 120, 120).gameObject.AddComponent<ImageTowerPos>());
            }
            // The tutorial gems appear on the waiting rows.
            Vector2 at = CellScreenPoint(1, 1);
            Gem<ImageWood>("Image_Wood1", g, at, "Mu", "Image_1", "Image_2");
            at = CellScreenPoint(2, 1);
            Gem<ImageWood2>("Image_Wood2", g, at, "Mu", "Image");
            Gem<ImageFire1>("Image_Fire", g, at, "Huo", "Image_1");
            Gem<ImageWater>("Image_Water", g, at, "Shui", "Image_1");

            Transform rim = B.Ui<Image>("Image_Rim", g).transform;
            Particle("Particle System Small", rim);
            Particle("Particle System Big", rim);
            Transform tip = B.Ui<Image>("Image_Tip", g, 540, 960, 200, 60).transform;
            B.Text("Text", tip);
            B.Ui<Image>("ImageHand", g, 540, 960, 80, 80);
            B.Ui<Image>("Image_Warning", g, 540, 960, 1080, 1920);
            Box(B.Ui("BoxPanel", g, 540, 960, 1080, 1920).transform);
            Button finish = B.Button("FinishImageBtn", g, null, 540, 960);
            ((RectTransform)finish.transform).sizeDelta = new Vector2(1080, 1920);
            B.Ui<Image>("FinishImage", finish.transform, 540, 1000, 800, 500);

            GameObject tips = B.Ui("Tips", g, 540, 400, 1080, 400);
            tips.SetActive(false);
            B.Text("Text", tips.transform, "", 600, 400);
            Button bg = B.Button("BGPanel", tips.transform, null, 540, 960);
            ((RectTransform)bg.transform).sizeDelta = new Vector2(1080, 1920);
            bg.transform.SetAsFirstSibling();
            tips.AddComponent<CharForeach>().letterPause = 0.05f;
        }

        /// <summary>A tutorial gem: its image, level badges and the particle system GuidePanelNew plays when it appears.</summary>
        private static void Gem<T>(string name, Transform g, Vector2 at, string effect, params string[] badges) where T : GuideImageBase
        {
            GameObject gem = B.Ui<Image>(name, g, at.x, at.y, 120, 120).gameObject;
            foreach (string badge in badges)
            {
                B.Ui<Image>(badge, gem.transform, at.x, at.y + 50, 40, 40);
            }
            Particle("Particle System", B.Ui(effect, gem.transform, at.x, at.y).transform);
            GuideSpot(gem.AddComponent<T>());
        }

        /// <summary>GuidePanelNew scales these positions by (160 / 2400) / the canvas's scale; the canvas here is 1:1 in pixels, so the
        /// scene holds them that much farther from the centre than they show.</summary>
        private static void GuideSpot(Component c)
        {
            ((RectTransform)c.transform).anchoredPosition /= 160f / 2400f;
        }

        /// <summary>GuideBox: the reward box shown for each element, closed by a tap on its background.</summary>
        private static void Box(Transform box)
        {
            B.Button("BackGround", box, null, 540, 960).GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
            B.Ui<Image>("Images", box, 540, 1000, 600, 600).gameObject.SetActive(false);
            B.Ui<Image>("SRImage", box, 540, 1200, 200, 100).gameObject.SetActive(false);
            foreach (string element in new[] { "Huo", "Mu", "Shui" })
            {
                Particle("Particle System", B.Ui("Effect_UI_ChouKa_" + element, box, 540, 1000).transform).transform.parent.gameObject.SetActive(false);
            }
            foreach (string element in new[] { "Fire", "Wood", "Water" })
            {
                Transform unit = B.Ui(element, box, 540, 1000, 400, 400).transform;
                B.Ui<Image>("Images", unit, 540, 1000, 400, 400);
                B.Ui<Image>("Icon", unit, 540, 1000, 400, 400).enabled = false;
                unit.gameObject.SetActive(false);
            }
            Transform info = B.Ui<Image>("InfoTxt", box, 540, 700, 600, 100).transform;
            B.Text("Text", info, "", 540, 700);
            info.gameObject.SetActive(false);
            B.Ui<Image>("BtnImage", box, 540, 150);
            box.gameObject.AddComponent<GuideBox>();
        }

        static partial void RegisterTutorialPrefabs()
        {
            Engine.Prefab("GuideFile/RectGuidance_Panel", go =>
            {
                ((RectTransform)go.transform).sizeDelta = new Vector2(1080, 1920);
                go.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
                go.AddComponent<GuidanceEventPenetrate>();
                go.AddComponent<RectGuidance>().hole = B.Ui("Hole", go.transform, 0, 0).GetComponent<RectTransform>();
            }, true);
        }
    }
}
