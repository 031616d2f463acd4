using UnityEngine;

namespace RENMERO
{
    //角色信息操作类型
    public enum RoleInfoCtrlType
    {
        /// <summary>
        /// Account events for the SDK; selectServer, createRole, JoinGame must occur in order.
        /// </summary>
        sendSelfMsg = 0,  //游戏发消息给UKT
        selectServer = 1, //角色登录,前提: (通过clickLoginBtn方法或者原生)
        createRole = 2, //创建角色， 需要先完成（1）
        JoinGame = 3,  //进入游戏, 需要先完成（2）
        lvUp = 4,//角色等级变化
        logOut = 5,//角色登出
        clickLoginBtn = 6, //在SDK主窗口点击登录按钮
        selectSvrView = 7, //打开服务器列表界面
    };
}
