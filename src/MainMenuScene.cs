/*
 * Drives the main menu. It reads a version string from streaming assets into
 * JsonDataCenter.SVNVERSION_INFO and shows it every frame. It shakes the combat button at random
 * 2–5 s intervals. Both play entry points store the target scene in GameConfig.NextSceneName and
 * switch to the loading scene, which loads that target.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using System;
using System.Collections;
using TeldeVio;
using TowerDefense.Level;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MainMenuScene : MonoBehaviour
{
    public string gemBattleScene = "GemBattle";
    public string endlessGameScene = "Endless2D";
    public Button combatBtn;
    public string loadingScene = "LoadingScene";

    protected LevelManager m_LevelManager;
    protected float nextShake = 1.5f;
    public Text versionInfo;

    protected bool bStartPlay = false;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;

        // The read is asynchronous; until it finishes, Update shows whatever SVNVERSION_INFO
        // already holds.
        StartCoroutine(WWWReadFromFile(Application.streamingAssetsPath + "/Table/JsonVersion.txt"));
    }

    public void combatBtnDown()
    {
        MMVibrationManager.Haptic(HapticTypes.Success);
        // On press the button shrinks to 0.92 over 0.15 s; combatBtnTouchOff undoes this.
        Sequence s = DOTween.Sequence();

        {
            Tweener tweener = combatBtn.transform.DOScale(0.92f, 0.15f);
            s.Append(tweener);
        }
    }

    public void combatBtnTouchOff()
    {
        // The running tween is killed first, otherwise it would keep overwriting the scale that is
        // reset on the next line.
        combatBtn.transform.DOKill();
        combatBtn.transform.localScale = new Vector3(1, 1, 1);
    }

    public void cooperateBtnClick()
    {

        AudioSourceManager.Ins?.Play(AudioEnum.UI);
        combatBtn.transform.DOKill();
        combatBtn.transform.localScale = new Vector3(1, 1, 1);
        SafelyUnsubscribe();
       
        // LoadingScene reads NextSceneName, so it must be set before the loading scene is loaded.
        GameConfig.NextSceneName = endlessGameScene;
        SceneManager.LoadScene(loadingScene);

        Application.targetFrameRate = 60;
    }

    public void StartGame()
    {

        AudioSourceManager.Ins?.Play(AudioEnum.UI);
        combatBtn.transform.DOKill();
        combatBtn.transform.localScale = new Vector3(1, 1, 1);
        SafelyUnsubscribe();
        GameConfig.NextSceneName = gemBattleScene;
        SceneManager.LoadScene(loadingScene);
        bStartPlay = true;
        Application.targetFrameRate = 60;
    }

    protected void SafelyUnsubscribe()
    {
        // The only work done here is caching the LevelManager through LazyLoad.
        LazyLoad();

    }

    protected void LazyLoad()
    {
        // The lookup runs only while the cache is empty, and the cache stays null when no instance
        // exists.
        if (m_LevelManager == null && LevelManager.instanceExists)
            m_LevelManager = LevelManager.instance;
    }

    protected void combatBtnAnim()
    {
        RectTransform rt = combatBtn.GetComponent<RectTransform>();
        if (rt)
        {
            // The shake lasts 0.5 s, with strength 0.3, 3 vibrations, randomness 90, and fades
            // out.
            rt.DOShakeScale(0.5f, 0.3f, 3, 90, true);
        }
    }

    protected IEnumerator WWWReadFromFile(string path)
    {
        UnityWebRequest wwwReq = UnityWebRequest.Get(path);
        yield return wwwReq.SendWebRequest();

        // On failure the error is logged and SVNVERSION_INFO keeps its previous value.
        if (wwwReq.isHttpError || wwwReq.isNetworkError)
        {
            Debug.LogError("UnityWebRequest加载出错:" + wwwReq.error);
            yield break;
        }

        TeldeVio.JsonDataCenter.SVNVERSION_INFO = wwwReq.downloadHandler.text;
    }

    // Update is called once per frame
    void Update()
    {
        if (versionInfo)
        {
            versionInfo.text = TeldeVio.JsonDataCenter.SVNVERSION_INFO;
        }

        nextShake -= Time.deltaTime;
        if (nextShake < 0.0f)
        {
            combatBtnAnim();

            // restart
            System.Random rnd = new System.Random();
            // NextDouble is in [0,1), so the next shake comes 2 to just under 5 s later; for
            // example, 0.5 gives 3.5 s.
            nextShake = (float)rnd.NextDouble();
            nextShake *= 3.0f;
            nextShake += 2.0f;
        }
    }
}
