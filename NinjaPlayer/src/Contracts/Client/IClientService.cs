/*
 * Declares the service that holds every device client and the one logged in now, with login,
 * logout and lookup by GUID.
 */
using System.Collections.Generic;

namespace NinjaPlayer.Contracts.Client
{
    /// <summary>
    /// 客户端服务：所有驱动与当前登陆的客户端
    /// </summary>
    public interface IClientService
    {
        IClient CurrentClient { get; }

        IEnumerable<IClient> AnyClients { get; }

        bool Login(IClient client, LoginSetting setting);

        bool Logout();

        IClient GetClientByGUID(string guid);
    }
}
