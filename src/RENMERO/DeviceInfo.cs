namespace RENMERO
{
    /// <summary>
    /// Device and OS type both default to android. The other fields start empty, never null.
    /// </summary>
    public class DeviceInfo
    {
        public string net_type = "";//     	网络类型  eg:wifi 2G 3G 4G
        public string device_type = "android"; //  设备类型  ios android 
        public string ip = "";//	      设备IP，没有就填空字符串
        public string os_version = ""; //      设备操作系统版本
        public string os_type = "android";//     	系统类型 windows pc android ios
        public string ram = ""; //     	内存大小
        public string channel = ""; //     	渠道包打包标识
        public string imei = ""; //		设备IMEI标识
        public string android_id = ""; //	    设备Android Id标识
    }
}
