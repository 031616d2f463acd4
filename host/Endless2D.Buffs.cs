/*
 * Builds the buff selection and preview, the drops viewer, the GM panel and two buff-related
 * prefabs of the Endless2D scene from Build helpers. Each created child is stored in the field of
 * the component that drives it. BuffPreview hands its button out so BuffSelect can make it
 * BuffFly's target, so the preview must be built first. BuffCard lays out a card and is shared by
 * the three selection cards and the BuffItem prefab, and clicks are connected through Engine.Wire.
 */
using System.Collections.Generic;
using StandIn;
using TeldeVio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>"Endless2D"'s buff choice and preview, elf upgrade panel, drops viewer and GM panel.</summary>
    public static partial class Endless2DScene
    {
        /// <summary>UICamera/BottomCanvas/Panel/BuffPreviewBtn: the held buffs (EndlessBuffPreview wires its own buttons).</summary>
        private static void BuffPreview(Transform panel, out Transform button)
        {
            // The coordinates follow the 1080 by 1920 layout used throughout; a size of 1080x1920
            // at (540, 960) covers all of it.
            Button btn = B.Button("BuffPreviewBtn", panel, null, 120, 330);
            button = btn.transform;
            EndlessBuffPreview preview = btn.gameObject.AddComponent<EndlessBuffPreview>();
            preview.Panel = B.Ui("BuffPreviewPanel", btn.transform, 540, 960, 900, 1200);
            preview.Content = B.Ui("Content", preview.Panel.transform, 540, 960, 800, 1000);
            preview.BackBtn = B.Button("BackBtn", preview.Panel.transform, null, 540, 400);
            preview.NoBuffText = B.Text("NoBuffText", preview.Panel.transform, "暂无增益", 540, 960);
        }

        /// <summary>UICamera/BottomCanvas/Panel/ObtainedPropsBtn: the drops viewer and its counts (RewardInfoUI).</summary>
        private static void ObtainedProps(Transform panel)
        {
            Button btn = B.Button("ObtainedPropsBtn", panel, null, 960, 330);
            EndlessViewObtainedProps props = btn.gameObject.AddComponent<EndlessViewObtainedProps>();
            Engine.Wire(btn.onClick, (UnityAction)props.OnClick);
            // The four count texts start empty and are stacked 60 apart above the button's own
            // position.
            props.RewardInfoUI = B.Ui("RewardInfoUI", btn.transform, 860, 500, 300, 300);
            props.PrimaryTreasure = B.Text("PrimaryTreasure", props.RewardInfoUI.transform, "", 860, 600);
            props.MiddleTreasure = B.Text("MiddleTreasure", props.RewardInfoUI.transform, "", 860, 540);
            props.AdvancedTreasure = B.Text("AdvancedTreasure", props.RewardInfoUI.transform, "", 860, 480);
            props.Gold = B.Text("Gold", props.RewardInfoUI.transform, "", 860, 420);
        }

        /// <summary>UICamera/TopCanvas/BuffSelect/Panel/Buff0..2: the three buff cards shown before a level; BuffFly carries
        /// the chosen one to the preview button.</summary>
        private static void BuffSelect(Transform top, Transform previewBtn)
        {
            // Built in the top canvas at full layout size so the choice covers the screen.
            GameObject select = B.Ui("BuffSelect", top, 540, 960, 1080, 1920);
            EndlessBuffSelect buffSelect = select.AddComponent<EndlessBuffSelect>();
            buffSelect.Panel = B.Ui("Panel", select.transform, 540, 960, 1080, 1920);
            GameObject fly = B.Ui("BuffFly", select.transform, 540, 960, 260, 400);
            // A single BuffFly serves all three cards.
            BuffFly buffFly = fly.AddComponent<BuffFly>();
            buffFly.Icon = B.Ui<Image>("Icon", fly.transform);
            buffFly.QualityImage = B.Ui<Image>("Quality", fly.transform);
            buffFly.Name = B.Text("Name", fly.transform);
            buffFly.Effect = B.Text("Effect", fly.transform);
            buffFly.Target = previewBtn;
            // Starts inactive, so it is hidden when the scene opens.
            fly.SetActive(false);
            buffSelect.BuffIconList = new List<SelectBuffIcon>();
            for (int i = 0; i < 3; i++)
            {
                // The cards sit at x = 240, 540 and 840 on the centre line. Index i in
                // BuffIconList matches card Buff i.
                Button card = B.Button("Buff" + i, buffSelect.Panel.transform, null, 240 + 300 * i, 960);
                SelectBuffIcon icon = card.gameObject.AddComponent<SelectBuffIcon>();
                BuffCard(icon);
                icon.buffFly = buffFly;
                Engine.Wire(card.onClick, (UnityAction)icon.OnClick);
                buffSelect.BuffIconList.Add(icon);
            }
        }

        /// <summary>
        /// Children are placed from the card's current transform.position, so the card must already
        /// be positioned. For Buff1 at (540, 960), the icon goes to (540, 1020), the name to (540,
        /// 900) and the effect to (540, 840).
        /// </summary>
        private static void BuffCard(SelectBuffIcon icon)
        {
            Vector3 p = icon.transform.position;
            icon.Icon = B.Ui<Image>("Icon", icon.transform, p.x, p.y + 60);
            icon.BorderImage = B.Ui<Image>("Border", icon.transform, p.x, p.y);
            icon.QualityImage = B.Ui<Image>("Quality", icon.transform, p.x, p.y);
            icon.Name = B.Text("Name", icon.transform, "", p.x, p.y - 60);
            icon.Effect = B.Text("Effect", icon.transform, "", p.x, p.y - 120);
            icon.myPS = Particle("PS", B.Ui("PSParent", icon.transform, p.x, p.y).transform);
        }

        /// <summary>UICamera/TopCanvas/GM: the development shortcuts (GMBtn opens GMPanel), each button labelled.</summary>
        private static void GmPanel(Transform top)
        {
            // GMBtn sits over the same corner as GM and opens GMPanel through gm.OnClick.
            GM gm = B.Ui<GM>("GM", top, 60, 1860);
            Engine.Wire(B.Button("GMBtn", gm.transform, null, 60, 1860).onClick, (UnityAction)gm.OnClick);
            Transform p = (gm.GMPanel = B.Ui("GMPanel", gm.transform, 540, 960, 900, 1200)).transform;
            gm.RandomText = B.Text("RandomText", p, "", 540, 1500);
            gm.WoodToggle = B.Ui<Toggle>("WoodToggle", p, 300, 1300);
            gm.WoodInput = B.Ui<InputField>("WoodInput", p, 500, 1300);
            gm.WaterToggle = B.Ui<Toggle>("WaterToggle", p, 300, 1200);
            gm.WaterInput = B.Ui<InputField>("WaterInput", p, 500, 1200);
            gm.FireToggle = B.Ui<Toggle>("FireToggle", p, 300, 1100);
            gm.FireInput = B.Ui<InputField>("FireInput", p, 500, 1100);
            gm.InfiniteSkillToggle = B.Ui<Toggle>("InfiniteSkillToggle", p, 300, 1000);
            // The three arrays are read by the same index and must stay aligned. The handler order
            // is not numeric: AddGold calls OnClick1, Wood OnClick4, Water OnClick2 and Fire
            // OnClick3.
            UnityAction[] calls = { gm.OnClick1, gm.OnClick4, gm.OnClick2, gm.OnClick3, gm.OnClick5, gm.OnClick6, gm.OpenAllTowerGrid, gm.OnClick7 };
            string[] names = { "AddGold", "Wood", "Water", "Fire", "MergeMode", "Energy", "OpenAllGrid", "Close" };
            string[] labels = { "金币+1000", "木精灵", "水精灵", "火精灵", "合成模式", "能量+200", "开启全部格子", "关闭" };
            for (int i = 0; i < calls.Length; i++)
            {
                // Buttons descend 100 apart from y 1400, so the eighth, Close, sits at 700. Each
                // label is a child at the button's own position.
                Button b = B.Button(names[i], p, calls[i], 780, 1400 - 100 * i);
                B.Text("Text", b.transform, labels[i], 780, 1400 - 100 * i);
            }
        }

        /// <summary>UI/ElfUpgrade/ElfUpgradePanel (a tap anywhere closes it) and UI/BuffPreview/BuffItem (a card in the preview).</summary>
        private static void BuffPrefabs()
        {
            // Full-screen Image plus Button, so a tap anywhere on the panel reaches panel.OnClick.
            Engine.Prefab("UI/ElfUpgrade/ElfUpgradePanel", go =>
            {
                ((RectTransform)go.transform).sizeDelta = new Vector2(1080, 1920);
                go.AddComponent<Image>();
                ElfUpgrade panel = go.AddComponent<ElfUpgrade>();
                Engine.Wire(go.AddComponent<Button>().onClick, (UnityAction)panel.OnClick);
                Set(panel, "lightImg", B.Ui<Image>("Light", go.transform, 0, 0));
                Set(panel, "continueText", B.Text("ContinueText", go.transform, "点击继续", 0, -600));
                Set(panel, "particlePrefab", Effect(null));
            }, true);
            // BuffItem reuses the selection card layout, placed around the prefab root's position
            // at build time.
            Engine.Prefab("UI/BuffPreview/BuffItem", go => BuffCard(go.AddComponent<SelectBuffIcon>()), true);
        }
    }
}
