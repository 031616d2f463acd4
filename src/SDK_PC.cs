/*
 * Implements the SDK interface for PC. Most methods do nothing, and some only log their arguments.
 * login pushes a fixed success response into SDKCallBack.ins.AndroidCallBack, so the usual login
 * callback path runs without a device.
 */
using RENMERO;
using UnityEngine;

public class SDK_PC : BaseSdk, IUKTSdk
{
    public override void changeAccount()
    {
    }

    public override void enterShareAndFeed(string arg)
    {
    }

    public override void getGameFriends()
    {
    }

    public override void getUserInfo()
    {
    }

    public override void initSdk()
    {
        Debug.Log("模拟初始化SDK");
    }

    public override void killGame()
    {
    }

    public override void login()
    {
        Debug.Log("模拟PC登录游戏");
        // The payload is a fixed JSON login response with action "login", code 200 and message
        // "success".
        SDKCallBack.ins.AndroidCallBack("{\"action\":\"login\",\"data\":{ \"code\":200,\"msg\":\"success\",\"data\":{ \"is_certify\":0,\"age\":0,\"openid\":\"1000484\"} }}");
    }

    public override void logout()
    {
    }

    public override void recharge(string arg)
    {
        Debug.Log("模拟充值===> \n" + arg);
    }

    public override void sendMessageToPlatform(string arg)
    {
        Debug.Log("模拟上报数据===> \n" + arg);
    }

    public override void setCallBackClazz(string caller, string funcName)
    {
        Debug.Log("设置回调调用方式===>" + caller + "  ==>  " + funcName);
    }

    public override void showUserAuthentication()
    {
    }
}
