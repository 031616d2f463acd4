/*
 * Wires the start menu buttons. Going to battle broadcasts ChangeScene, which the loader handles,
 * and hides this menu. The PVP panel is itself a button that hides itself when clicked.
 */
using TeldeVio;
using UnityEngine;
using UnityEngine.UI;

public class MainStartUI : MonoBehaviour
{
    Button pvpPanel;
    // Use this for initialization
    void Start()
    {
        transform.Find("GoToBattleBtn").GetComponent<Button>().onClick.AddListener(OnClickGoToBattleBtn);
        transform.Find("ShowPVPBtn").GetComponent<Button>().onClick.AddListener(OnClickShowPVPBtn);

        pvpPanel = transform.Find("PVPPanel").GetComponent<Button>();
        pvpPanel.onClick.AddListener(OnClickPVPPanelBtn);
        pvpPanel.gameObject.SetActive(false);
    }

    void OnClickGoToBattleBtn()
    {
        EventCenter.Ins.BroadCast((int)EventType.ChangeScene);
        gameObject.SetActive(false);
    }

    void OnClickShowPVPBtn()
    {
        pvpPanel.gameObject.SetActive(true);
    }

    void OnClickPVPPanelBtn()
    {
        pvpPanel.gameObject.SetActive(false);
    }
}
