/*
 * Prism pub-sub event that carries a clicked timeline time, which may be null.
 */
using Prism.Events;
using System;

namespace NinjaPlayerShell.PlayBack.Events
{
    public class TimeClickEvent : PubSubEvent<TimeSpan?>
    {
    }
}
