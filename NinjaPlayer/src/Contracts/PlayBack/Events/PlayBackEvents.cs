using Prism.Events;

namespace NinjaPlayer.Contracts.PlayBack.Events
{
    /// <summary>
    /// Published when a logged-in client's playback provider is ready.
    /// </summary>
    public class PlayBackProviderLoadedEvent : PubSubEvent<(IPlayBackClientService, PlayBackInfo)>
    {
    }

    /// <summary>
    /// Published when the playback provider goes away (logout).
    /// </summary>
    public class PlayBackProviderUnLoadedEvent : PubSubEvent
    {
    }
}
