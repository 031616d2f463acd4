/*
 * Buff preview panel. Clicking the button this sits on pauses the game by setting Time.timeScale
 * to 0, stops background music and lists the player's buffs. The back button restores the saved
 * time scale and the music. The list is rebuilt from EndlessBuffManager when the panel opens, or
 * when an EndlessBuffRefresh event arrives while it is shown.
 */
using Core.Utilities;
using TowerDefense.Agents;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TeldeVio
{
    public class EndlessBuffPreview : MonoBehaviour
    {
        public GameObject Panel;

        public GameObject Content;

        public Button BackBtn;

        public Text NoBuffText;

        private float preTimeScale;

        /// <summary>
        /// The EndlessBuffRefresh listener is added here and never removed.
        /// </summary>
        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
            BackBtn.onClick.AddListener(HideBuffPreview);
            EventCenter.Ins.Add((int)EventType.EndlessBuffRefresh, Refresh);
            Panel.SetActive(false);
        }

        public void OnClick()
        {
            // Newbie players cannot open the panel.
            if (GameConfig.IsNewbie)
            {
                return;
            }
            ShowBuffPreview();
        }

        private void Refresh()
        {
            // Refreshes while the panel is hidden are skipped; ShowBuffPreview rebuilds the list
            // when the panel opens.
            if (!Panel.activeInHierarchy)
            {
                return;
            }
            ClearContent();
            var buffList = Singleton<EndlessBuffManager>.instance.BuffList;
            if (buffList.Count == 0)
            {
                NoBuffText.gameObject.SetActive(true);
                return;
            }
            else
            {
                NoBuffText.gameObject.SetActive(false);
            }
            for (int i = 0; i < buffList.Count; i++)
            {
                // One item is created per buff, loaded from Resources each time. rare sets both
                // the quality and the rare display.
                GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("UI/BuffPreview/BuffItem"));
                obj.transform.SetParent(Content.transform, false);
                SelectBuffIcon ctrl = obj.GetComponent<SelectBuffIcon>();
                ctrl.SetIcon(buffList[i].Config.image);
                ctrl.SetQuality(buffList[i].Config.rare);
                ctrl.SetName(buffList[i].Config.name);
                ctrl.SetEffect(buffList[i].Config.brief);
                ctrl.SetRare(buffList[i].Config.rare);
            }
        }

        private void ClearContent()
        {
            // Destroys every child item. Destroy takes effect at the end of the frame, so the old
            // items are gone before the next frame is drawn.
            for (int i = Content.transform.childCount-1; i >= 0; i--)
            {
                GameObject.Destroy(Content.transform.GetChild(i).gameObject);
            }
        }

        private void ShowBuffPreview()
        {
            // The previous scale is kept, so a game running at 2 returns to 2 when the panel
            // closes.
            preTimeScale = Time.timeScale;
            Time.timeScale = 0;
            Panel.SetActive(true);
            Refresh();
            AudioSourceManager.Ins.StopBGAudio();
        }

        private void HideBuffPreview()
        {
            Time.timeScale = preTimeScale;
            Panel.SetActive(false);
            AudioSourceManager.Ins.RestartBGAudio();
        }
    }
}
