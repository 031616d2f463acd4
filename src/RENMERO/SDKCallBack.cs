/*
 * Parses JSON answers from the SDK and switches on their action. Only login is handled: on success
 * it stores the returned openid as both the SDK uid and GameConfig.Imei.
 */
using LitJson;
using TeldeVio;
using UnityEngine;

namespace RENMERO
{
    /// <summary>
    /// Receives the SDK's answers as {"action":...,"data":{"code":...,"msg":...,"data":{...}}}.
    /// </summary>
    public class SDKCallBack
    {
        /// <summary>
        /// One shared instance receives every callback.
        /// </summary>
        public static SDKCallBack ins = new SDKCallBack();

        public void AndroidCallBack(string json)
        {
            Debug.Log("SDK回调===> " + json);
            JsonData answer = JsonMapper.ToObject(json);
            JsonData data = answer["data"];
            switch (answer["action"].ToString())
            {
                case "login":
                    // The code is read as an int; any other value logs msg and leaves uid and Imei
                    // unchanged.
                    if ((int)data["code"] == 200)
                    {
                        string openid = data["data"]["openid"].ToString();
                        TALTERIO_SDKManager.Ins.sdk.uid = openid;
                        GameConfig.Imei = openid;
                    }
                    else
                    {
                        Debug.LogError("SDK登录失败:" + data["msg"]);
                    }
                    break;
                default:
                    Debug.Log("未处理的SDK回调:" + answer["action"]);
                    break;
            }
        }
    }
}
