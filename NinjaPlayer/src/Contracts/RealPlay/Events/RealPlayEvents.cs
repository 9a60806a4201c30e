using Prism.Events;

namespace NinjaPlayer.Contracts.RealPlay.Events
{
    /// <summary>
    /// Published when a logged-in client's live view provider is ready.
    /// </summary>
    public class RealPlayLoadedEvent : PubSubEvent<(IRealPlayClientService NewPlayerService, RealPlayInfo PlayerInfo)>
    {
    }

    /// <summary>
    /// Published when the live view provider goes away (logout).
    /// </summary>
    public class RealPlayUnLoadedEvent : PubSubEvent
    {
    }
}
