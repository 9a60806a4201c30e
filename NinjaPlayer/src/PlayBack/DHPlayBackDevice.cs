/*
 * Holds the state tied to one SDK session. DHDownloadDevice gives the SDK a progress callback that
 * writes byte counts into a download task. DHPlayBackDevice pairs a player view with its native
 * playback handle.
 */
using NinjaPlayer.Views;
using System;

namespace NinjaPlayer.PlayBack
{
    /// <summary>
    /// 封装大华下载回调接口包结构
    /// </summary>
    public class DHDownloadDevice
    {
        public DHDownloadDevice(NinjaPlayer.Contracts.PlayBack.DownloadProcess process)
        {
            // A task is required because every progress callback writes into it.
            if (process == null)
                throw new ArgumentNullException("process");

            _process = process;

            // Keeping the delegate in a property holds it reachable for as long as this object is,
            // so native code can keep calling it.
            CbTimeDownLoadPos = new DHNetSDK.fTimeDownLoadPosCallBack(TimeDownLoadPosCallBack);
        }

        /// <summary>
        /// 下载任务
        /// </summary>
        internal Contracts.PlayBack.DownloadProcess _process { get; private set; }

        /// <summary>
        /// 下载句柄
        /// </summary>
        internal IntPtr _fileHandle { get; set; }

        /// <summary>
        /// 下载进度回调函数
        /// </summary>
        public void TimeDownLoadPosCallBack(IntPtr lPlayHandle, uint dwTotalSize, uint dwDownLoadSize, int index, DHNetSDK.NET_RECORDFILE_INFO recordfileinfo, IntPtr dwUser)
        {
            // Only the two sizes are copied and each call overwrites the last values. The handle,
            // index, file info and user pointer are ignored.
            _process.TotalSize = dwTotalSize;
            _process.CurSize = dwDownLoadSize;
        }

        /// <summary>
        /// 下载进度回调函数
        /// </summary>
        public DHNetSDK.fTimeDownLoadPosCallBack CbTimeDownLoadPos { get; private set; }

    }

    /// <summary>
    /// 封装回放设备的所有节点，包括视图节点，回放句柄等。
    /// </summary>
    public class DHPlayBackDevice
    {        
        public NativePlayerView PlayerView { get; set; }
        public IntPtr PlayBackHandle { get; set; }

    }
}
