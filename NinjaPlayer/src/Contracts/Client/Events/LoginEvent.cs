using Prism.Events;

namespace NinjaPlayer.Contracts.Client.Events
{
    /// <summary>
    /// Published after a login; the payload is the client's GUID.
    /// </summary>
    public class LoginEvent : PubSubEvent<string>
    {
    }

    /// <summary>
    /// Published after a logout.
    /// </summary>
    public class LogoutEvent : PubSubEvent
    {
    }
}
