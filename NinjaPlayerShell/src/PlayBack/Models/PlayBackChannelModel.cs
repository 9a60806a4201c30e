/*
 * Holds a zero-based playback channel number and turns it into a localized one-based label.
 */
using EventLogger;
using NinjaPlayer.Contracts.App;
using System;

namespace NinjaPlayerShell.PlayBack.Models
{
    public class PlayBackChannelModel
    {
        public string Label
        {
            get
            {
                try
                {
                    // Channel 0 is shown as number 1. If the lookup or the formatting throws, the
                    // error is logged and a "Port 1" style label is used.
                    return string.Format(ResourceLocator.FindResourceString("ChannelFormat"), ChannelNo + 1);
                }
                catch (Exception ex)
                {
                    Logger.WriteCallerLine(ex.Message, nameof(Label));
                    return string.Format("Port {0}", ChannelNo + 1);
                }
            }
        }

        public int ChannelNo { get; set; }
    }
}
