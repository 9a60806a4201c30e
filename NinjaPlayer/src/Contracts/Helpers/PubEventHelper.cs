/*
 * Exposes one process-wide Prism event aggregator and the locator's region manager through static
 * calls, so any code can publish, subscribe or place views without holding either object. The
 * aggregator creates an event on its first GetEvent and then hands back that same instance, so
 * publisher and subscriber meet by naming one event type.
 */
using NinjaPlayer.Contracts.Common;
using Prism.Events;
using Prism.Regions;
using System;

namespace NinjaPlayer.Contracts.Helpers
{
    /// <summary>
    /// 事件发布与订阅，one event aggregator for the process.
    /// </summary>
    public static class PubEventHelper
    {
        /// <summary>
        /// Created once with the class and never replaced, so every subscription and publish made
        /// through this helper meets on this aggregator.
        /// </summary>
        static readonly IEventAggregator EventAggregator = new EventAggregator();

        public static TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            return EventAggregator.GetEvent<TEvent>();
        }

        public static void Subscribe<TEvent>(Action action) where TEvent : PubSubEvent, new()
        {
            GetEvent<TEvent>().Subscribe(action);
        }

        public static void Subscribe<TEvent, TPayload>(Action<TPayload> action) where TEvent : PubSubEvent<TPayload>, new()
        {
            GetEvent<TEvent>().Subscribe(action);
        }

        public static void Publish<TEvent>() where TEvent : PubSubEvent, new()
        {
            GetEvent<TEvent>().Publish();
        }

        public static void Publish<TEvent, TPayload>(TPayload payload) where TEvent : PubSubEvent<TPayload>, new()
        {
            GetEvent<TEvent>().Publish(payload);
        }
    }

    /// <summary>
    /// 区域导航，through the region manager the service locator gives.
    /// </summary>
    public static class RegionHelper
    {
        /// <summary>
        /// Both calls fetch the region manager from the locator each time, so the locator provider
        /// must be set before either is used.
        /// </summary>
        public static void RegisterViewWithRegion(string regionName, Type viewType)
        {
            ServiceProvider.Current.GetInstance<IRegionManager>().RegisterViewWithRegion(regionName, viewType);
        }

        public static void RequestNavigate(string regionName, string source)
        {
            ServiceProvider.Current.GetInstance<IRegionManager>().RequestNavigate(regionName, source);
        }
    }
}
