/*
 * Holds the plain data that crosses the playback contracts: the options a device offers, the
 * handle of a running playback, the setting a playback starts from, what a provider reports once
 * loaded, recorded ranges within a day, a download request and the speed steps. Of the classes,
 * only TimeBlockArg and DownloadSetting are fixed once, through their constructors; the others are
 * settable property bags.
 */
using System;
using System.Collections.Generic;

namespace NinjaPlayer.Contracts.PlayBack
{
    /// <summary>
    /// 回放选项：Label is shown, Info is the device's own value.
    /// </summary>
    public class OptionType
    {
        public string Label { get; set; }

        public object Info { get; set; }
    }

    /// <summary>
    /// 回放进程
    /// </summary>
    public class PlayBackProcess
    {
        public object Info { get; set; }

        public string GUID { get; set; }
    }

    /// <summary>
    /// 回放设置
    /// </summary>
    public class PlayBackSetting
    {
        public int ChannelNo { get; set; }

        public DateTime StartDate { get; set; }

        public OptionType RecordType { get; set; }

        public OptionType StreamType { get; set; }
    }

    /// <summary>
    /// 回放信息
    /// </summary>
    public class PlayBackInfo
    {
        public int ChannelCount { get; set; }

        public IEnumerable<OptionType> RecordTypes { get; set; }

        public IEnumerable<OptionType> StreamTypes { get; set; }
    }

    /// <summary>
    /// 录像时间块，以当天的秒数表示
    /// </summary>
    public class TimeBlockArg
    {
        /// <summary>
        /// A block from 08:00 to 09:30 is (28800, 34200). The values are stored as given, with no
        /// check that the start comes before the end or stays under 86400.
        /// </summary>
        public TimeBlockArg(int startSecond, int endSecond)
        {
            StartSecond = startSecond;
            EndSecond = endSecond;
        }

        public int StartSecond { get; }

        public int EndSecond { get; }
    }

    /// <summary>
    /// 下载设置
    /// </summary>
    public class DownloadSetting
    {
        /// <summary>
        /// Stores its arguments unchecked, so an end before the start, or a null path, is kept as
        /// it is.
        /// </summary>
        public DownloadSetting(DateTime start, DateTime end, int channel, string path)
        {
            StartTime = start;
            EndTime = end;
            Channel = channel;
            Path = path;
        }

        public DateTime StartTime { get; }

        public DateTime EndTime { get; }

        public int Channel { get; }

        public string Path { get; }
    }

    /// <summary>
    /// 回放速度，从 Slow16X 到 Fast16X 每级相差一
    /// </summary>
    public enum PlaySpeed
    {
        /// <summary>
        /// Counting up from -4, Normal is 0 and Fast16X is 4. A cast to int gives a signed step
        /// count from normal, so Slow4X is -2 and Fast2X is 1.
        /// </summary>
        Slow16X = -4,
        Slow8X,
        Slow4X,
        Slow2X,
        Normal,
        Fast2X,
        Fast4X,
        Fast8X,
        Fast16X
    }
}
