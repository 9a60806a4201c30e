// Stand-in for the DH device SDK and one recorder on this machine (no real device, draws no video).
// This file holds the structs, enums and callback types the product passes to DHNETClient.

using System;

namespace NinjaPlayer.DHNetSDK
{
    /// <summary>
    /// A date and time as separate fields, whole seconds only.
    /// </summary>
    public struct NET_TIME
    {
        public uint dwYear;
        public uint dwMonth;
        public uint dwDay;
        public uint dwHour;
        public uint dwMinute;
        public uint dwSecond;

        /// <summary>
        /// Copies the fields of a DateTime; milliseconds are dropped.
        /// </summary>
        public static NET_TIME FromDateTime(DateTime time)
        {
            var result = new NET_TIME();
            result.dwYear = (uint)time.Year;
            result.dwMonth = (uint)time.Month;
            result.dwDay = (uint)time.Day;
            result.dwHour = (uint)time.Hour;
            result.dwMinute = (uint)time.Minute;
            result.dwSecond = (uint)time.Second;
            return result;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the fields are not a valid date and time
        /// (a default NET_TIME, year 0, is not).
        /// </summary>
        public DateTime ToDateTime()
        {
            return new DateTime((int)dwYear, (int)dwMonth, (int)dwDay, (int)dwHour, (int)dwMinute, (int)dwSecond);
        }
    }

    public struct NET_DEVICEINFO_Ex
    {
        public int nChanNum;
    }

    public struct NET_RECORDFILE_INFO
    {
        public NET_TIME starttime;
        public NET_TIME endtime;
    }

    public struct NET_IN_PLAY_BACK_BY_TIME_INFO
    {
        public NET_TIME stStartTime;
        public NET_TIME stStopTime;
        public IntPtr hWnd;
        public fDownLoadPosCallBack cbDownLoadPos;
        public IntPtr dwPosUser;
        public Delegate fDownLoadDataCallBack;
        public IntPtr dwDataUser;
        public int nPlayDirection;
        public int nWaittime;
    }

    public struct NET_OUT_PLAY_BACK_BY_TIME_INFO
    {
    }

    public struct NET_SNAP_PARAMS
    {
        public uint Channel;
        public uint Quality;
        public uint ImageSize;
        public uint mode;
        public uint InterSnap;
        public uint CmdSerial;
    }

    public enum EM_RECORD_TYPE
    {
        ALL,
        ALARM,
        MOTION,
    }

    public enum EM_USEDEV_MODE
    {
        RECORD_STREAM_TYPE,
        RECORD_TYPE,
    }

    public enum EM_QUERY_RECORD_TYPE
    {
        ALL,
    }

    public enum EM_LOGIN_SPAC_CAP_TYPE
    {
        TCP,
    }

    public enum EM_RealPlayType
    {
        Realplay,
    }

    public enum PlayBackType
    {
        Play,
        Pause,
        Stop,
        Fast,
        Slow,
        Normal,
    }

    public delegate void fDisConnectCallBack(IntPtr lLoginID, IntPtr pchDVRIP, int nDVRPort, IntPtr dwUser);

    public delegate void fRealDataCallBackEx(IntPtr lRealHandle, uint dwDataType, IntPtr pBuffer, uint dwBufSize, int param, IntPtr dwUser);

    public delegate void fRealPlayDisConnectCallBack(IntPtr lRealHandle, uint dwEventType, IntPtr param, IntPtr dwUser);

    public delegate void fSnapRevCallBack(IntPtr lLoginID, IntPtr pBuf, uint RevLen, uint EncodeType, uint CmdSerial, IntPtr dwUser);

    public delegate void fDownLoadPosCallBack(IntPtr lPlayHandle, uint dwTotalSize, uint dwDownLoadSize, IntPtr dwUser);

    public delegate void fTimeDownLoadPosCallBack(IntPtr lPlayHandle, uint dwTotalSize, uint dwDownLoadSize, int index, NET_RECORDFILE_INFO recordfileinfo, IntPtr dwUser);
}
