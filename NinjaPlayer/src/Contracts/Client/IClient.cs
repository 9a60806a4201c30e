namespace NinjaPlayer.Contracts.Client
{
    /// <summary>
    /// 设备客户端（驱动）
    /// </summary>
    public interface IClient
    {
        string GUID { get; }

        string Label { get; }

        /// <summary>
        /// The setting of the login held now; null while logged out.
        /// </summary>
        LoginSetting Setting { get; }

        bool Login(LoginSetting setting);

        bool Logout();
    }
}
