/*
 * Builds three scenes in code. The start screen has a Loading view with a progress slider, a
 * MainStartUI with battle and PVP buttons, and a PVP panel holding a tip and a yes/no
 * FavoritePanel. The main menu wires its buttons' clicks and pointer down/up triggers to
 * MainMenuScene methods. The loading scene gives LoadingScene its text. Every button label is a
 * child text with a LocalizationText whose private key is set by reflection.
 */
using TeldeVio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The front scene (start screen), the main menu and "LoadingScene", as their scene files hold them.</summary>
    public static class FrontScene
    {
        public static void Build()
        {
            Host.Build.Obj("Root").AddComponent<ManagerRoot>();
            Transform canvas = Host.Build.Canvas();

            GameObject loading = Host.Build.Ui("Loading", canvas);
            loading.AddComponent<Loading>();
            GameObject bg = Host.Build.Ui("BGPanel", loading.transform);
            // The slider is placed inside BGPanel under the Loading object.
            Host.Build.Ui<Slider>("Progress", bg.transform, 540, 200, 800, 40);

            GameObject start = Host.Build.Ui("MainStartUI", canvas);
            start.AddComponent<MainStartUI>();
            Label(Host.Build.Button("GoToBattleBtn", start.transform, null, 540, 700), "start_battle");
            Label(Host.Build.Button("ShowPVPBtn", start.transform, null, 540, 500), "pvp");
            // The PVP panel is itself a button, holding the tip text and the favourite panel.
            Button pvpPanel = Host.Build.Button("PVPPanel", start.transform);
            Host.Build.Text("Tip", pvpPanel.transform, "", 540, 1100).gameObject.AddComponent<LocalizationText>().Key("pvp_tip");
            GameObject favorite = Host.Build.Ui("FavoritePanel", pvpPanel.transform);
            favorite.AddComponent<FavoritePanelUI>();
            Label(Host.Build.Button("YesBtn", favorite.transform, null, 400, 900), "yes");
            Label(Host.Build.Button("NoBtn", favorite.transform, null, 680, 900), "no");
        }

        public static void BuildMainMenu()
        {
            Host.Build.Obj("Root").AddComponent<ManagerRoot>();
            Transform canvas = Host.Build.Canvas();
            MainMenuScene menu = Host.Build.Ui<MainMenuScene>("MainMenuScene", canvas);
            // A click calls cooperateBtnClick, while pointer down and pointer up are separate
            // triggers calling combatBtnDown and combatBtnTouchOff.
            menu.combatBtn = Host.Build.Button("combatBtn", menu.transform, menu.cooperateBtnClick, 540, 700);
            Host.Build.Trigger(menu.combatBtn.gameObject, EventTriggerType.PointerDown, menu.combatBtnDown);
            Host.Build.Trigger(menu.combatBtn.gameObject, EventTriggerType.PointerUp, menu.combatBtnTouchOff);
            Label(menu.combatBtn, "cooperate");
            Button gemBattle = Host.Build.Button("GemBattleBtn", menu.transform, menu.StartGame, 540, 500);
            // ChangeBtnScale is added only to the gem battle button.
            gemBattle.gameObject.AddComponent<ChangeBtnScale>();
            Label(gemBattle, "gem_battle");
            menu.versionInfo = Host.Build.Text("versionInfo", menu.transform, "", 540, 100);
        }

        public static void BuildLoading()
        {
            Transform canvas = Host.Build.Canvas();
            LoadingScene loading = Host.Build.Ui<LoadingScene>("LoadingScene", canvas);
            loading.loadingTxt = Host.Build.Tmp("loadingTxt", loading.transform);
        }

        private static void Label(Button button, string key)
        {
            // The label is placed at the button's own x and y, so it sits over the button.
            Host.Build.Text("Text", button.transform, "", button.transform.position.x, button.transform.position.y)
                .gameObject.AddComponent<LocalizationText>().Key(key);
        }

        /// <summary>Sets the serialized key, as the inspector does.</summary>
        private static LocalizationText Key(this LocalizationText text, string key)
        {
            // Looks only on LocalizationText itself. If no non-public instance field "key" exists,
            // GetField returns null and SetValue throws. The text is returned so the call can be
            // chained after AddComponent.
            typeof(LocalizationText).GetField("key", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(text, key);
            return text;
        }
    }
}
