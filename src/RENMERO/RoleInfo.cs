namespace RENMERO
{
    public class RoleInfo
    {
        public int dataType = 1;  //上传类型     点击角色上传
        public string roleID = ""; //角色ID
        public string roleName = ""; //角色名称
        public string roleLevel = ""; //等级
        public int zoneId = 1; //区服
        public string zoneName = ""; //区服名称
        /// <summary>
        /// Both times are milliseconds held as strings, not numbers.
        /// </summary>
        public string roleCTime = ""; //角色创建时间 毫秒
        public string roleLevelMTime = ""; //等级变化时间 毫秒
        public int goldNum; //金额
        public int vipLevel; //角色vip等级
        public int power; //角色战力
        public string selfMsg = ""; //个人信息
    }
}
