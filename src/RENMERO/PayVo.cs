using LitJson;

namespace RENMERO
{
    public class PayVo
    {
        public string productid = ""; //产品ID
        public int itemID; //道具ID
        public string itemName = ""; //道具名称
        public int amount; //充值金额
        public int areaID; //区ID
        public int svrID; //服ID
        public string svrName = ""; //服名称
        public string userId = ""; //用户的customid
        public string userName = ""; //用户登录时获占至游戏服务端的唯 一ID
        public string accountId = ""; //UUSDK账号的唯一标识
        public int channelId; //用户充值渠道ID
        public int userLvl; //用户等级
        public string otherExt = ""; //keyvalue键值对
        public string payExt = ""; //扩展参数键值对
        public string payForm = ""; //支付方式

        /// <summary>
        /// Returns ConvertJson's output for this record. Unset strings are empty rather than null,
        /// and unset ints stay 0.
        /// </summary>
        public string getJsonStr()
        {
            return ConvertJson.ToJson(this);
        }
    }

}
