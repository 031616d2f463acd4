/*
 * Shows an animated "LOADING" label whose trailing dots grow every half second. On the first dot
 * tick it starts an asynchronous load of the scene named in GameConfig.NextSceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using TeldeVio;

public class LoadingScene : MonoBehaviour
{
    // Var
    public TextMeshProUGUI loadingTxt;      // 显示加载进度

    // 异步对象
    AsyncOperation async;
    protected string dynamicTxt = "";                             // 拼接的字符串
    protected static float UPDATE_TIME = 0.5f;                          // 刷新速度
    protected float curTime = 0;                               // 过去时间
    protected float totalTime = 0;                               // 总时间
    protected bool bLoadScene = false;

    // Use this for initialization
    void Start()
    {
        loadingTxt.text = "LOADING";
        // Starting the countdown at UPDATE_TIME makes the first tick, and so the scene load, wait
        // about 0.5 s.
        curTime = UPDATE_TIME;
      
    }

    IEnumerator LoadScene()
    {
        @async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(TeldeVio.GameConfig.NextSceneName);
        @async.allowSceneActivation = true;
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        float dt = Time.deltaTime;
        curTime -= dt;
        if (curTime <= 0)
        {
            totalTime += 0.8f;
            // Adding the negative remainder carries any frame overshoot into the next interval,
            // which keeps ticks on a steady 0.5 s cadence.
            curTime = UPDATE_TIME + curTime;

            dynamicTxt += ".";
            // The dots run from 1 to 6; on the seventh tick they reset to none.
            if (dynamicTxt.Length > 6)
            {
                dynamicTxt = "";
            }
            loadingTxt.text = "LOADING"+dynamicTxt;

            // 加载场景
            if (dynamicTxt.Length>=1&&!bLoadScene)
            {
                // The flag starts the load only once; the first tick already has one dot, so the
                // load begins right then.
                bLoadScene = true;
                StartCoroutine("LoadScene");
            }
        }
    }
}
