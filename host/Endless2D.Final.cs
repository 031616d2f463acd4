/*
 * Registers the results panel shown after game over and the nickname panel as prefabs. A separate
 * unnamed row prefab, built by Item, becomes FinalPanel's cellViewPrefab, and three fixed rows
 * built the same way sit under ItemMask. Child places each element by a local offset from its
 * parent's centre and keeps a component that Build.Ui already added. Faded images start at zero
 * scale and fully transparent.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

namespace Host
{
    /// <summary>The results panel after game over and its nickname panel (prefabs UI/Final/FinalPanel, UI/Final/InputNamePanel).</summary>
    public static partial class Endless2DScene
    {
        public static void RegisterFinalPrefabs()
        {
            // Built before the FinalPanel builder so that the builder can capture it.
            GameObject cell = Engine.Prefab(null, go => Item(go), true);
            Engine.Prefab("UI/Final/FinalPanel", root =>
            {
                Transform p = root.transform;
                ((RectTransform)p).sizeDelta = new Vector2(1080, 1920);
                FinalPanel panel = root.AddComponent<FinalPanel>();
                root.AddComponent<FinalHttp>();
                panel.cellViewPrefab = cell.GetComponent<FinalPanelItem>();
                // A full-screen button behind everything else in the panel.
                Child<Button>("BackGround", p, 0, 0, 1080, 1920).gameObject.AddComponent<Image>();
                // These five images start hidden through Faded.
                Faded(Child<Image>("Image_Tiele", p, 0, 800, 700, 160));
                Faded(Child<Image>("Image1", p, 0, 620, 900, 120));
                Faded(Child<Image>("Image2", p, 0, 480, 900, 120));
                Faded(Child<Image>("ImageLight", p, 0, 330, 500, 500));
                Faded(Child<Image>("Image3", p, 0, 330, 900, 160));
                Child<Text>("Text_Wave", p, 0, 620, 600, 80);
                Child<Text>("Text_Score", p, 0, 330, 600, 120);
                Child<Image>("Image_NewRecord", p, 300, 400, 200, 80);
                Child<ParticleSystem>("03", Child<RectTransform>("Effect_UI_JieSuanShengLi", p, 0, 330, 100, 100), 0, 0, 100, 100);

                // ItemPanel (with a CanvasGroup) holds ItemMask, whose three fixed rows sit at
                // local y 100, 0 and -100.
                Transform mask = Child<RectTransform>("ItemMask", Child<CanvasGroup>("ItemPanel", p, 0, 80, 900, 300).transform, 0, 0, 900, 300);
                // Item resets each row to 900x70, replacing the 90 height given here.
                Item(Child<RectTransform>("FinalPanelItemFirst", mask, 0, 100, 900, 90).gameObject);
                Item(Child<RectTransform>("FinalPanelItemSecond", mask, 0, 0, 900, 90).gameObject);
                Item(Child<RectTransform>("FinalPanelItemThird", mask, 0, -100, 900, 90).gameObject);
                Transform scroller = Child<CanvasGroup>("Scroller", p, 0, -420, 900, 700).transform;
                scroller.gameObject.AddComponent<EnhancedScroller>();
                // Height 0, placed at the scroller's top edge: 350 is half of its 700 height.
                Child<RectTransform>("Container", scroller, 0, 350, 900, 0);

                // A header strip at the bottom of the layout with its own name, wave, score, rank
                // and new-player markers.
                Transform header = Child<Image>("Image_HScore", p, 0, -860, 1000, 160).transform;
                Child<Text>("Text_Name", header, -300, 20, 300, 60);
                Child<Text>("Text_Wave", header, 0, 20, 200, 60);
                Child<TextMeshProUGUI>("Text_HScore", header, 300, 20, 200, 60);
                Child<TextMeshProUGUI>("Text_Index", header, -420, 20, 120, 60);
                Child<TextMeshProUGUI>("RankUp", header, -420, 60, 120, 40);
                Child<Image>("NewPlayer", header, -460, 60, 80, 40);
                Child<Text>("GoOnText", header, 0, -50, 600, 50).text = "点击屏幕继续";

                // A full-screen panel carrying a single message text.
                GameObject countDown = Child<Image>("HttpCountDownPanel", p, 0, 0, 1080, 1920).gameObject;
                Child<Text>("Text", countDown.transform, 0, 0, 800, 100).text = "网络连接失败";
            }, true);

            Engine.Prefab("UI/Final/InputNamePanel", root =>
            {
                Transform p = root.transform;
                ((RectTransform)p).sizeDelta = new Vector2(1080, 1920);
                // The panel has an Image, a title, the name field and OK and give-up buttons, each
                // labelled by a child Text.
                root.AddComponent<InputNamePanel>();
                root.AddComponent<Image>();
                Child<Text>("Title", p, 0, 200, 600, 80).text = "请输入昵称";
                Child<InputField>("InputFieldName", p, 0, 60, 600, 90);
                Child<Text>("Text", Child<Button>("OKBtn", p, 150, -120, 240, 90).transform, 0, 0, 240, 90).text = "确定";
                Child<Text>("Text", Child<Button>("GiveUpBtn", p, -150, -120, 240, 90).transform, 0, 0, 240, 90).text = "放弃";
            }, true);
        }

        /// <summary>A UI child at (x, y) from its parent's centre.</summary>
        private static T Child<T>(string name, Transform parent, float x, float y, float w, float h) where T : Component
        {
            // Build.Ui is called at the origin and localPosition then sets the offset. An existing
            // component of type T is returned as is, otherwise one is added.
            GameObject go = Host.Build.Ui(name, parent, 0, 0, w, h);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        private static void Faded(Image image)
        {
            // Zero scale together with zero alpha make the image invisible in both ways.
            image.transform.localScale = Vector3.zero;
            image.color = new Color(1, 1, 1, 0);
        }

        /// <summary>A ranking row: the background slides in with the texts on it; the player's own row gets the gold sprite and colour.</summary>
        private static void Item(GameObject go)
        {
            ((RectTransform)go.transform).sizeDelta = new Vector2(900, 70);
            FinalPanelItem item = go.AddComponent<FinalPanelItem>();
            item.backGround = Child<Image>("BackGround", go.transform, 0, 0, 900, 70);
            Transform bg = item.backGround.transform;
            item.indexTxt = Child<TextMeshProUGUI>("Text_Index", bg, -380, 0, 100, 60);
            item.playerNameTxt = Child<Text>("Text_Name", bg, -150, 0, 300, 60);
            item.playerWaveTxt = Child<Text>("Text_Wave", bg, 100, 0, 200, 60);
            item.playerScoreTxt = Child<TextMeshProUGUI>("Text_Score", bg, 330, 0, 200, 60);
            // The two sprites carry only names. Every row starts with the other-player sprite, and
            // tmpColor (1, 0.84, 0) is the gold colour of the player's own row.
            item.tmpBackGround = new Sprite { name = "final_item_mine" };
            item.otherBackGround = new Sprite { name = "final_item" };
            item.backGround.sprite = item.otherBackGround;
            item.tmpColor = new Color(1f, 0.84f, 0f);
            item.otherColor = Color.white;
        }
    }
}
