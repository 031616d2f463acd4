/*
 * Test MonoBehaviour for trying game features. OnGUI draws one button that calls SetkillCount on
 * the assigned DoubleHitImg. Other methods post a score to a ranking server and fetch the ranking
 * through HttpHelper, and open a final panel from Resources. Further methods step through tutorial
 * wave stages with coroutines that log and broadcast EventCenter events. isSending keeps score
 * posts from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using TeldeVio;

public class TestButton : MonoBehaviour
{

    void Start()
    {
    }


    public DoubleHitImg OneTimeKillObj;

    void ShowOneTimeKill()
    {
        OneTimeKillObj.SetkillCount();
    }

    int score;  //测试分数

    private void OnGUI()
    {
        // The area starts at x 5, y 330 in screen pixels and is 150 wide, the same width as the
        // 150 by 50 button inside it.
        GUILayout.BeginArea(new Rect(5, 330, 150, 300));
        if (GUILayout.Button("击杀10", GUILayout.Width(150), GUILayout.Height(50)))
        {
            ShowOneTimeKill();
        }


        GUILayout.EndArea();
    }

    int killCount = 0;

    void CreateNick()
    {
        // Logs the current local time two ways: as total milliseconds from its tick count, and as
        // the five-digit fraction of the current second.
        var ts1 = new TimeSpan(DateTime.Now.Ticks);
        Debug.Log(ts1.TotalMilliseconds);

        var nowTime = DateTime.Now;
        Debug.Log(nowTime.ToString("fffff"));
    }

    /// <summary>
    /// 设置imei0数据
    /// </summary>
    void TestHttp()
    {
        // On Android the value comes from the SDK manager's GetDeviceId and in the Windows editor
        // it is a fixed test string; on any other platform imei0 keeps its previous value.
        if (Application.platform == RuntimePlatform.Android)
        {
            imei0 = TDAA_SDKManager.Ins.GetDeviceId();
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            imei0 = "MyTestGemBattle123";
        }
        Debug.Log("设置imei0：" + imei0);
    }

    public string imei0 = "";

    bool isSending;

    /// <summary>
    /// 发送http请求
    /// </summary>
    void SendPost( string nickname, int score , int level , string waveInfo)
    {
        Debug.Log("开始Post");
        // Overlapping posts are dropped; isSending is cleared when the reply or its failure arrives.
        if (isSending) {
            return;
        }
        isSending = true;
        // Kept so LoadPostTxt can log it on success.
        this.score = score;

        string url = "http://rank-server.example:8600/users/addrank";

        //拼接json
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Username and nickname both get the nickname, and waveInfo is sent under extra.
        dic.Add("username", nickname);
        dic.Add("nickname", nickname);
        dic.Add("score", score);
        dic.Add("level", level);
        dic.Add("extra", waveInfo);

        // A null reply skips parsing; any other reply text goes to LoadPostTxt.
        HttpHelper.Request(this , url , HttpHelper.MethodType.POST, dic, (value) =>
        {
            isSending = false;
            if (value == null) {
                return;
            }
            LoadPostTxt(value.ToString());
        }, "TEXT");

    }

    /// <summary>
    /// Sends postBytes as the raw request body: the body from UnityWebRequest.Post is replaced by
    /// an UploadHandlerRaw, and the content type is set to application/json.
    /// </summary>
    IEnumerator Post( string url , byte[] postBytes)
    {
        UnityWebRequest request = UnityWebRequest.Post(url, "POST");

        request.uploadHandler = new UploadHandlerRaw( postBytes );
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");

        yield return request.SendWebRequest();

        if (request.isDone)
        {
            LoadPostTxt(request.downloadHandler.text);
        }
    }

    JsonData postReply;

    /// <summary>
    /// Expects an object with error and msg fields: an error other than "0" is logged as failure,
    /// and success is logged only when msg is "OK".
    /// </summary>
    void LoadPostTxt(string value)
    {
        Debug.Log(value);
        postReply = LitJson.JsonMapper.ToObject(value);
        if (postReply["error"].ToString() != "0")
        {
            Debug.Log("失败了");
        }
        else if (postReply["msg"].ToString() == "OK")
        {
            Debug.Log("成功了当前score:"+score);
        }
        isSending = false;
    }

    /// <summary>
    /// 获取排行榜
    /// </summary>
    void SendGet() {
        Debug.Log("开始下载排行榜");
        string url = "http://rank-server.example:8600/users/getrank";
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("username", imei0);
        // Asks for up to 100 ranking entries plus the rank of the imei0 user, so TestHttp should
        // set imei0 first.
        dic.Add("limit", 100);

        HttpHelper.Request(this, url, HttpHelper.MethodType.GET, dic, (value) =>
        {
            if (value == null)
            {
                return;
            }
            LoadGetTxt(value.ToString());
        }, "TEXT");
    }

    void LoadGetTxt(string value) {
        JsonData backData = LitJson.JsonMapper.ToObject(value);
        int myrank = int.Parse( backData["myrank"].ToString());//获取自己的排名 0为未上榜;
        JsonData rankData = backData["rank"]; //另一种获取结构体的方式
        List<HttpGetInfo> infoList = new List<HttpGetInfo>();
        // Each element of the rank array becomes one HttpGetInfo built from its JsonData, and
        // every entry is then logged.
        foreach (var item in rankData) {
            HttpGetInfo info = new HttpGetInfo( (JsonData)item );
            infoList.Add(info);
        }

        foreach (var item in infoList)
        {
            Debug.LogError(item.extra);
            Debug.LogError(item.nickname);
            Debug.LogError(item.waveInfo);
            Debug.Log(string.Format("item.username:{0}  item.nickname:{1} item.score:{2}  item.create_time:{3}" ,item.username, item.nickname, item.score , item.create_time));
        }
    }

    /// <summary>
    /// 测试结算面板
    /// </summary>
    void TestFinalPanel()
    {
        // Instantiates the FinalPanel prefab under this object and fills it with a sample stage
        // label and a score of 101.
        GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("UI/Final/FinalPanel"), transform);
        g.GetComponent<FinalPanel>().SetData("1关 1波", 101);
    }

    #region 测试所需方法

    private void OnEnable()
    {
    }

    private void OnClickTowerBuyBtn()
    {
        Debug.Log("点击了TowerBuyBtn");
    }

    void AddCard()
    {
        Debug.Log("这里需要生成一个二级宝石");
    }

    void CreateFireLv2()
    {
        Debug.Log("生成一个2级的火焰塔");
    }

    /// <summary>
    /// 第一关小怪出木元素小怪
    /// </summary>
    void CreateFirstWave()
    {
        Debug.Log("第一关小怪出木元素小怪");
        StartCoroutine(CreateWave());
    }

    /// <summary>
    /// Two one-second waits, each followed by a log line; nothing else changes.
    /// </summary>
    IEnumerator CreateWave()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("出怪完毕，等待火元素完成第一次充能");

        yield return new WaitForSeconds(1f);
        Debug.Log("火元素充能效果结束,暂停出怪");

    }

    /// <summary>
    /// 恢复战斗继续出怪
    /// </summary>
    void RestartWave()
    {
        Debug.Log("恢复出怪");
        StartCoroutine(RestartWaveCoroutine());
    }

    /// <summary>
    /// KillDone is broadcast two seconds after RestartWave, cast to int for BroadCast.
    /// </summary>
    IEnumerator RestartWaveCoroutine()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("出怪完毕");

        yield return new WaitForSeconds(1f);
        Debug.Log("怪物被杀光,这里需要停止出下一波怪物");
        EventCenter.Ins.BroadCast((int)EventType.KillDone);

    }

    void AddGold(int gold)
    {
        Debug.Log("增加金钱：" + gold);
    }

    void GetOneTowerPos()
    {
        Debug.Log("解锁了第一排第二个塔位");
    }

    void CreateWaterLv1()
    {
        Debug.Log("生成一个1级的水元素塔");
    }

    void CreateSecondWave()
    {
        Debug.Log("第二关小怪出火属性小怪");
        StartCoroutine(CreateSecondWaveCoroutine());
    }

    /// <summary>
    /// SkillStep is broadcast one second after CreateSecondWave starts this coroutine.
    /// </summary>
    IEnumerator CreateSecondWaveCoroutine()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("当第二关第8波怪物生成后或玩家塔位收到第一次伤害后,这里需要暂停时间");
        EventCenter.Ins.BroadCast((int)EventType.SkillStep);
    }

    void SkillRelease()
    {
        Debug.Log("释放技能");
        StartCoroutine(SkillReleaseDone());
    }

    /// <summary>
    /// SkillReleaseDone is broadcast one second after SkillRelease.
    /// </summary>
    IEnumerator SkillReleaseDone()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("技能效果播放完毕秒杀小怪后,暂停事件");
        EventCenter.Ins.BroadCast((int)EventType.SkillReleaseDone);
    }

    void GuideFinish()
    {
        Debug.Log("新手引导流程结束");
    }

    

    #endregion
}
