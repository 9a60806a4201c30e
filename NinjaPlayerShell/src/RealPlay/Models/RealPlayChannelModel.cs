/*
 * Represents one selectable channel and produces its display text from a localized format.
 * ChannelNo is stored zero-based, and Label shows it one-based.
 */
using NinjaPlayer.Contracts.App;
using System;

namespace NinjaPlayerShell.RealPlay.Models
{
    /// <summary>
    /// 实时监控的通道
    /// </summary>
    public class RealPlayChannelModel
    {
        /// <summary>
        /// 显示在ComboBox中的通道名
        /// </summary>
        public string Label
        {
            get
            {
                try
                {
                    // ChannelNo 0 is passed to the format as 1, so the first channel reads as
                    // channel 1.
                    return string.Format(ResourceLocator.FindResourceString("ChannelFormat"), ChannelNo+1);
                }
                catch(Exception ex)
                {
                    // A missing resource or an invalid format string is logged and replaced by a
                    // fixed label instead of failing the binding.
                    EventLogger.Logger.WriteCallerLine(ex.Message, nameof(Label));

                    // The fallback text is one-based too.
                    return string.Format("Port {0}", ChannelNo+1);
                }
            }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int ChannelNo { get; set; }

        public RealPlayChannelModel()
        {

        }
    }
}
