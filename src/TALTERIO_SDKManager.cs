using RENMERO;

/// <summary>
/// Platform SDK manager, created on first use. SDK_PC stands in for the vendor SDK; its answers
/// come back through SDKCallBack.
/// </summary>
public class TALTERIO_SDKManager
{
    private static TALTERIO_SDKManager _Ins;
    public static TALTERIO_SDKManager Ins
    {
        get
        {
            if (_Ins == null)
            {
                _Ins = new TALTERIO_SDKManager();
            }
            return _Ins;
        }
    }

    public BaseSdk sdk = new SDK_PC();

    /// <summary>
    /// 设置SDK回调, then signs in; the answer comes back through SDKCallBack.
    /// </summary>
    public void AddListener()
    {
        sdk.setCallBackClazz("SDKCallBack", "AndroidCallBack");
        sdk.login();
    }

    /// <summary>
    /// 点击重新开始按钮次数
    /// </summary>
    public void OnClickRestartBtn()
    {
        TDAA_SDKManager.Ins.OnClickRestartBtn();
    }
}
