/*
 * Declares playback in two layers. IPlayBackService takes a client's GUID, while
 * IPlayBackClientService is one device's component that takes the IClient itself and also creates
 * a play view. IPlayBackOptionProvider lists the record and stream types a device offers. The
 * PlayBackProcess and DownloadProcess returned by the start calls are the handles that the
 * matching stop and control calls take back.
 */
using NinjaPlayer.Contracts.Client;
using System;
using System.Collections.Generic;
using System.Windows;

namespace NinjaPlayer.Contracts.PlayBack
{
    /// <summary>
    /// 回放服务
    /// </summary>
    public interface IPlayBackService
    {
        PlayBackProcess StartPlayBack(string guid, UIElement uiElem, PlayBackSetting setting);

        bool StopPlayBack(PlayBackProcess process);

        IEnumerable<TimeBlockArg> QueryTimeBlocks(string guid, int channelNo, DateTime startTime, DateTime endTime);

        TimeSpan? GetPlayedTime(PlayBackProcess process);

        DownloadProcess StartDownload(string guid, DownloadSetting setting);

        bool StopDownload(DownloadProcess process);

        bool Play(PlayBackProcess process);

        bool Pause(PlayBackProcess process);

        /// <summary>
        /// The service layer declares no Normal call, so of its members only SetPlaySpeed can take
        /// PlaySpeed.Normal.
        /// </summary>
        PlaySpeed? SetPlaySpeed(PlayBackProcess process, PlaySpeed speed);
    }

    /// <summary>
    /// 设备的回放组件
    /// </summary>
    public interface IPlayBackClientService
    {
        string GUID { get; }

        int GetChannelCount(IClient client);

        /// <summary>
        /// Returns a UIElement, the same type that StartPlayBack takes as uiElem.
        /// </summary>
        UIElement CreatePlayView();

        PlayBackProcess StartPlayBack(IClient client, UIElement uiElem, PlayBackSetting setting);

        bool StopPlayBack(PlayBackProcess process);

        IEnumerable<TimeBlockArg> QueryTimeBlocks(IClient client, int channelNo, DateTime startTime, DateTime endTime);

        TimeSpan? GetPlayedTime(PlayBackProcess process);

        DownloadProcess StartDownload(IClient client, DownloadSetting setting);

        bool StopDownload(DownloadProcess process);

        bool Play(PlayBackProcess process);

        bool Pause(PlayBackProcess process);

        /// <summary>
        /// Normal, like Play and Pause, reports only success as a bool, while SetPlaySpeed returns
        /// a nullable speed.
        /// </summary>
        bool Normal(PlayBackProcess process);

        PlaySpeed? SetPlaySpeed(PlayBackProcess process, PlaySpeed speed);
    }

    /// <summary>
    /// 设备的回放选项（录像类型与码流类型）
    /// </summary>
    public interface IPlayBackOptionProvider
    {
        /// <summary>
        /// Both option lists hold OptionType, whose Label is shown and whose Info is kept for the
        /// device.
        /// </summary>
        string GUID { get; }

        IEnumerable<OptionType> RecordTypes { get; }

        IEnumerable<OptionType> StreamTypes { get; }
    }
}
