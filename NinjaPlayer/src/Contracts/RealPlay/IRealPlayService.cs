/*
 * Declares live view in two layers. IRealPlayService works from a client's GUID, while
 * IRealPlayClientService is one device's component that works from the IClient and makes the view
 * to play into. The RealPlayProcess from RealStart is the handle that every later stop, record or
 * capture call takes.
 */
using NinjaPlayer.Contracts.Client;
using System.Windows;

namespace NinjaPlayer.Contracts.RealPlay
{
    /// <summary>
    /// 预览服务
    /// </summary>
    public interface IRealPlayService
    {
        RealPlayProcess RealStart(string guid, UIElement uiElem, RealPlaySetting setting);

        bool RealStop(RealPlayProcess process);

        bool SaveReal(RealPlayProcess process, string fileName);

        bool StopSaveReal(RealPlayProcess process);

        bool Capture(RealPlayProcess process, string fileName);
    }

    /// <summary>
    /// 设备的实时预览组件
    /// </summary>
    public interface IRealPlayClientService
    {
        string GUID { get; }

        RealPlayProcess RealStart(IClient client, UIElement uiElem, RealPlaySetting setting);

        int GetChannelCount(IClient client);

        bool RealStop(RealPlayProcess process);

        bool SaveRealData(RealPlayProcess process, string fileName);

        bool StopSaveRealData(RealPlayProcess process);

        bool Capture(RealPlayProcess process, string fileName);

        UIElement CreatePlayView();
    }
}
