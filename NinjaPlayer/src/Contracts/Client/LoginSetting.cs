/*
 * Carries the address, port and credentials passed to a login; Port, a ushort, stays within 0 to
 * 65535.
 */
namespace NinjaPlayer.Contracts.Client
{
    /// <summary>
    /// 登陆设置
    /// </summary>
    public class LoginSetting
    {
        public string IPAddress { get; set; }

        public ushort Port { get; set; }

        public string UserName { get; set; }

        public string PassWord { get; set; }
    }
}
