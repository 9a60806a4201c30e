namespace NinjaPlayer.Contracts.RealPlay
{
    /// <summary>
    /// 实时预览进程：Info holds the device's own data, GUID names the service that made it.
    /// </summary>
    public class RealPlayProcess
    {
        public object Info { get; set; }

        public string GUID { get; set; }
    }

    /// <summary>
    /// 实时预览设置
    /// </summary>
    public class RealPlaySetting
    {
        public int ChannelNo { get; set; }

        /// <summary>
        /// Milliseconds to wait for the device.
        /// </summary>
        public int TimeOut { get; set; } = 5000;
    }

    /// <summary>
    /// 实时预览信息
    /// </summary>
    public class RealPlayInfo
    {
        public int ChannelCount { get; set; }
    }
}
