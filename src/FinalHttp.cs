/*
 * Submits a player's score to a rank server, then fetches the leaderboard and hands the result to
 * the callback set in Init. SendPost posts the score. A reply whose error is "0" and msg is "OK"
 * triggers SendGet, whose reply becomes a list of HttpGetInfo rows, the player's rank and the
 * player's own row. A connection failure or a nonzero error is reported as callback(null, 0,
 * null). Init must run before SendPost so the callback and the row limit are set.
 */
using System;
using System.Collections.Generic;
using TeldeVio;
using LitJson;
using UnityEngine;


public class FinalHttp : MonoBehaviour
{
    private Action<List<HttpGetInfo>, int, HttpGetInfo> callBack;
    private int _limit;
	private JsonData postReply;

	private bool isSending;//是否正在发送

    /// <summary>
    /// Stores the result callback and the number of leaderboard rows that SendGet requests.
    /// </summary>
    public void Init(Action<List<HttpGetInfo>, int, HttpGetInfo> ac, int limit)
    {
		isSending = false;
        callBack = ac;
        _limit = limit;
    }

	private string playerPrefs_NickName = "GemBattlePlayerNickName";
	
	/// <summary>
	/// On iPhone the device id becomes the identity, and in the editors the saved nickname is used.
	/// On any other platform GameConfig.Imei keeps whatever value it had.
	/// </summary>
	private void LoadImei()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameConfig.Imei = TDAA_SDKManager.Ins.GetDeviceId();
		}
		else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			GameConfig.Imei = PlayerPrefs.GetString(playerPrefs_NickName);
			Debug.Log("这里是电脑版，直接设置Imei为昵称" + GameConfig.Imei);
		}
		Debug.Log("设置imei0：" + GameConfig.Imei);
	}

    public void SendPost(string nickname, int score, int level, string waveInfo)
    {
		if (!GameConfig.useSDK)//不使用sdk，直接统一设置一下imei
		{
			LoadImei();
		}
		
        Debug.Log("开始Post" + nickname);
	 	String url ="http://rank-server.example:8600/users/addrank";
	    Dictionary<String, object> param = new Dictionary<string, object>();
		// GameConfig.Imei is the username on both the post and the get, so it has to be set before
		// this point.
		param.Add("username", GameConfig.Imei);
        param.Add("nickname", nickname);
        param.Add("score", score);
        param.Add("level", level);
        param.Add("extra", waveInfo);
		HttpHelper.Request(this,url,HttpHelper.MethodType.POST,param,
            (System.Object value) =>{
                if(value !=null){
                    LoadPostTxt(value.ToString());
                }
                else{
                    Debug.LogError("连接错误");
                    callBack?.Invoke(null, 0, null);
                }
            }, HttpHelper.DataType.TEXT);
    }
	
    private void LoadPostTxt(string value)
    {
        Debug.Log(value);
        postReply= JsonMapper.ToObject(value);
        if(postReply["error"].ToString()!="0"){
            Debug.LogError("失败了,这里是否需要重置名字???");
            callBack?.Invoke(null, 0, null);
        }
        else
        {
            // When error is "0" but msg is not "OK", neither SendGet nor the callback runs.
            if (postReply["msg"].ToString() == "OK")
            {
                Debug.Log("成功了");
                SendGet();
            }
        }
    }

    private void SendGet()
    {
        String url =
            "http://rank-server.example:8600/users/getrank";
        Dictionary<String, object> param = new Dictionary<string, object>();
		param.Add("username", GameConfig.Imei);
        param.Add("limit", _limit);
        HttpHelper.Request(this,url,HttpHelper.MethodType.GET,param,
            (System.Object value) =>{
                if(value !=null)
                {
                    LoadGetTxt(value.ToString());
                }
                else
                {
                    Debug.LogError("连接错误");
                    callBack?.Invoke(null, 0, null);
                }
            }, HttpHelper.DataType.TEXT);
    }
    
    private void LoadGetTxt(string value)
    {
        var rankReply = JsonMapper.ToObject(value);
        
        // myrank gives the rank and mydata gives the player's own row. Each element of the rank
        // array becomes one list entry, in the order received.
        int rank = int.Parse(rankReply["myrank"].ToString());
        Debug.Log("当前排名:" + rank);

        HttpGetInfo mineInfo = new HttpGetInfo(rankReply["mydata"]);
        JsonData data = rankReply["rank"];
        List<HttpGetInfo> list = new List<HttpGetInfo>();
        HttpGetInfo temp;
        foreach (JsonData item in data)
        {
            temp = new HttpGetInfo(item);
            list.Add(temp);
        }

        if (callBack != null)
        {
            Debug.Log($"下载到的列表个数：{list.Count}");
            callBack(list, rank, mineInfo);
        }
    }
}

/// <summary>
/// One leaderboard row built from JSON. The numeric fields go through ToString and int.Parse, so
/// they must hold integer text.
/// </summary>
public class HttpGetInfo
{
    public int id;
    public string username;
    public string nickname;
    public int score;
    public int level;

    public JsonData extra;
    public string waveInfo;

    public int create_time;

    public HttpGetInfo(JsonData data)
    {
        id = int.Parse(data["id"].ToString());
        username = data["username"].ToString();
        nickname = data["nickname"].ToString();
        score = int.Parse(data["score"].ToString());
        level = int.Parse(data["level"].ToString());
        //这里先把extra里面json格式都除掉
        
        string _extra = data["extra"].ToString();
        // Drops the first and last character of extra and keeps the rest as waveInfo, so "[3,5]"
        // becomes "3,5".
        _extra = _extra.Remove(0, 1);
        _extra = _extra.Remove(_extra.Length - 1, 1);
        waveInfo = _extra;
        
        create_time = int.Parse(data["create_time"].ToString());
    }
}
