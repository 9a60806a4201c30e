// Stand-in for the DH device SDK and one recorder on this machine (no real device, draws no video).
// DHNETClient answers the SDK calls the product makes as the recorder described in DHRecorder.ini
// would: it checks logins, handles and channels, lists the scheduled recordings, keeps playback
// positions and writes recording and download files. Nothing goes over the network.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace NinjaPlayer.DHNetSDK
{
    /// <summary>
    /// The SDK entry points. Handles are non-zero numbers from one counter, each valid only for
    /// the kind of call that opened it; all state sits in dictionaries under one lock, so every
    /// call is thread-safe. A refused call throws DHNETClientException with one of the codes
    /// below.
    /// </summary>
    public static class DHNETClient
    {
        const int ErrorWrongAddress = 1;
        const int ErrorWrongLogin = 2;
        const int ErrorInvalidHandle = 3;
        const int ErrorInvalidChannel = 4;

        const uint SnapEncodeJpeg = 10;
        const long DownloadBytesPerSecond = 64;
        const int DownloadChunks = 10;
        const int DownloadChunkIntervalMs = 100;
        /// <summary>
        /// The playback speed is 2 to the power of a step from -4 to 4: 1/16x to 16x.
        /// </summary>
        const int MaxSpeedStep = 4;

        /// <summary>
        /// An 8x8 black baseline JPEG (grayscale), the picture every snapshot returns.
        /// </summary>
        static readonly byte[] BlankJpeg =
        {
            0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0x01, 0x00, 0x00, 0x01,
            0x00, 0x01, 0x00, 0x00, 0xFF, 0xDB, 0x00, 0x43, 0x00, 0x08, 0x06, 0x06, 0x07, 0x06, 0x05, 0x08,
            0x07, 0x07, 0x07, 0x09, 0x09, 0x08, 0x0A, 0x0C, 0x14, 0x0D, 0x0C, 0x0B, 0x0B, 0x0C, 0x19, 0x12,
            0x13, 0x0F, 0x14, 0x1D, 0x1A, 0x1F, 0x1E, 0x1D, 0x1A, 0x1C, 0x1C, 0x20, 0x24, 0x2E, 0x27, 0x20,
            0x22, 0x2C, 0x23, 0x1C, 0x1C, 0x28, 0x37, 0x29, 0x2C, 0x30, 0x31, 0x34, 0x34, 0x34, 0x1F, 0x27,
            0x39, 0x3D, 0x38, 0x32, 0x3C, 0x2E, 0x33, 0x34, 0x32, 0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x08,
            0x00, 0x08, 0x01, 0x01, 0x11, 0x00, 0xFF, 0xC4, 0x00, 0x14, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x08, 0xFF, 0xC4, 0x00, 0x14,
            0x10, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00, 0x3F, 0xBF, 0xFF, 0xD9,
        };

        static readonly object sync = new object();
        static readonly Dictionary<IntPtr, LoginState> logins = new Dictionary<IntPtr, LoginState>();
        static readonly Dictionary<IntPtr, RealPlay> realPlays = new Dictionary<IntPtr, RealPlay>();
        static readonly Dictionary<IntPtr, PlayBack> playBacks = new Dictionary<IntPtr, PlayBack>();
        static readonly Dictionary<IntPtr, Download> downloads = new Dictionary<IntPtr, Download>();
        static long lastHandle;
        static fSnapRevCallBack snapCallBack;
        static IntPtr snapUser;

        /// <summary>
        /// Kept as given; never called, because the recorder on this machine never drops a login.
        /// </summary>
        static fDisConnectCallBack disconnectCallBack;
        static IntPtr disconnectUser;

        public static bool Init(fDisConnectCallBack cbDisConnect, IntPtr dwUser, object initParam)
        {
            lock (sync)
            {
                disconnectCallBack = cbDisConnect;
                disconnectUser = dwUser;
            }
            return true;
        }

        public static IntPtr Login(string ip, ushort port, string userName, string password, EM_LOGIN_SPAC_CAP_TYPE type, IntPtr capParam, ref NET_DEVICEINFO_Ex deviceInfo)
        {
            if (ip != DHRecorderSettings.Address || port != DHRecorderSettings.Port)
            {
                throw new DHNETClientException(ErrorWrongAddress, "No recorder answers at " + ip + ":" + port + ".");
            }
            if (userName != DHRecorderSettings.UserName || password != DHRecorderSettings.PassWord)
            {
                throw new DHNETClientException(ErrorWrongLogin, "Wrong user name or password.");
            }

            IntPtr handle;
            lock (sync)
            {
                handle = NewHandle();
                logins.Add(handle, new LoginState());
            }
            deviceInfo.nChanNum = DHRecorderSettings.ChannelCount;
            return handle;
        }

        /// <summary>
        /// Closes the login and every live view, recording, playback and download opened under it.
        /// </summary>
        public static bool Logout(IntPtr loginID)
        {
            List<Download> stopped;
            lock (sync)
            {
                Find(logins, loginID, "login");
                logins.Remove(loginID);
                foreach (var play in RemoveAllOf(realPlays, loginID))
                {
                    play.CloseRecording();
                }
                RemoveAllOf(playBacks, loginID);
                stopped = RemoveAllOf(downloads, loginID);
            }

            // Outside the lock: a worker's callback may itself call in here and would wait forever.
            foreach (var download in stopped)
            {
                download.Stop();
            }
            return true;
        }

        /// <summary>
        /// Opens a live view. hWnd is not checked and nothing is drawn or sent to the callbacks.
        /// </summary>
        public static IntPtr StartRealPlay(IntPtr loginID, int channel, IntPtr hWnd, EM_RealPlayType type, fRealDataCallBackEx cbRealData, fRealPlayDisConnectCallBack cbDisConnect, IntPtr dwUser, int waitTime)
        {
            lock (sync)
            {
                Find(logins, loginID, "login");
                CheckChannel(channel);
                var handle = NewHandle();
                realPlays.Add(handle, new RealPlay(loginID));
                return handle;
            }
        }

        public static bool StopRealPlay(IntPtr realHandle)
        {
            lock (sync)
            {
                Find(realPlays, realHandle, "live view").CloseRecording();
                realPlays.Remove(realHandle);
            }
            return true;
        }

        /// <summary>
        /// Creates (or empties) the file and keeps it open until StopSaveRealData or StopRealPlay.
        /// False when the live view is already recording.
        /// </summary>
        public static bool SaveRealData(IntPtr realHandle, string fileName)
        {
            lock (sync)
            {
                var play = Find(realPlays, realHandle, "live view");
                if (play.Recording != null)
                {
                    return false;
                }
                play.Recording = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
            }
            return true;
        }

        /// <summary>
        /// False when the live view is not recording.
        /// </summary>
        public static bool StopSaveRealData(IntPtr realHandle)
        {
            lock (sync)
            {
                var play = Find(realPlays, realHandle, "live view");
                if (play.Recording == null)
                {
                    return false;
                }
                play.CloseRecording();
            }
            return true;
        }

        public static void SetSnapRevCallBack(fSnapRevCallBack cb, IntPtr dwUser)
        {
            lock (sync)
            {
                snapCallBack = cb;
                snapUser = dwUser;
            }
        }

        /// <summary>
        /// Hands the callback set by SetSnapRevCallBack a blank JPEG before returning; the picture's
        /// memory is freed as soon as the callback returns. False when no callback is set.
        /// </summary>
        public static bool SnapPictureEx(IntPtr loginID, NET_SNAP_PARAMS param, IntPtr reserved)
        {
            fSnapRevCallBack callBack;
            IntPtr user;
            lock (sync)
            {
                Find(logins, loginID, "login");
                CheckChannel(param.Channel);
                callBack = snapCallBack;
                user = snapUser;
            }
            if (callBack == null)
            {
                return false;
            }

            var picture = Marshal.AllocHGlobal(BlankJpeg.Length);
            try
            {
                Marshal.Copy(BlankJpeg, 0, picture, BlankJpeg.Length);
                callBack(loginID, picture, (uint)BlankJpeg.Length, SnapEncodeJpeg, param.CmdSerial, user);
            }
            finally
            {
                Marshal.FreeHGlobal(picture);
            }
            return true;
        }

        /// <summary>
        /// Keeps the int that value points to as that login's setting for the mode.
        /// </summary>
        public static bool SetDeviceMode(IntPtr loginID, EM_USEDEV_MODE mode, IntPtr value)
        {
            lock (sync)
            {
                Find(logins, loginID, "login").Modes[mode] = Marshal.ReadInt32(value);
            }
            return true;
        }

        /// <summary>
        /// Lists the scheduled recordings of the channel that overlap [startTime, endTime], day by
        /// day, each with its own start and end (not clipped to the window), at most
        /// fileInfos.Length of them.
        /// </summary>
        public static bool QueryRecordFile(IntPtr loginID, int channel, EM_QUERY_RECORD_TYPE type, DateTime startTime, DateTime endTime, string cardID, ref NET_RECORDFILE_INFO[] fileInfos, ref int fileCount)
        {
            lock (sync)
            {
                Find(logins, loginID, "login");
                CheckChannel(channel);
            }

            int count = 0;
            foreach (var recording in Recordings(channel, startTime, endTime))
            {
                if (count == fileInfos.Length)
                {
                    break;
                }
                fileInfos[count++] = ToRecordInfo(recording.Start, recording.End);
            }
            fileCount = count;
            return true;
        }

        /// <summary>
        /// Opens a playback of [stStartTime, stStopTime], playing at 1x from its start. hWnd is not
        /// checked and nothing is drawn.
        /// </summary>
        public static IntPtr PlayBackByTime(IntPtr loginID, int channel, NET_IN_PLAY_BACK_BY_TIME_INFO inInfo, ref NET_OUT_PLAY_BACK_BY_TIME_INFO outInfo)
        {
            lock (sync)
            {
                Find(logins, loginID, "login");
                CheckChannel(channel);
                var handle = NewHandle();
                playBacks.Add(handle, new PlayBack(loginID, inInfo.stStartTime.ToDateTime(), inInfo.stStopTime.ToDateTime()));
                return handle;
            }
        }

        /// <summary>
        /// Play resumes, Pause pauses, Stop closes the handle, Fast doubles the speed (false above
        /// 16x), Slow halves it (false below 1/16x), Normal sets 1x.
        /// </summary>
        public static bool PlayBackControl(IntPtr playHandle, PlayBackType type)
        {
            lock (sync)
            {
                var play = Find(playBacks, playHandle, "playback");
                if (type == PlayBackType.Stop)
                {
                    playBacks.Remove(playHandle);
                    return true;
                }
                return play.Control(type);
            }
        }

        /// <summary>
        /// osdTime is the current position (whole seconds); startTime and endTime are the window.
        /// </summary>
        public static bool GetPlayBackOsdTime(IntPtr playHandle, ref NET_TIME osdTime, ref NET_TIME startTime, ref NET_TIME endTime)
        {
            lock (sync)
            {
                var play = Find(playBacks, playHandle, "playback");
                osdTime = NET_TIME.FromDateTime(play.Position);
                startTime = NET_TIME.FromDateTime(play.Start);
                endTime = NET_TIME.FromDateTime(play.End);
            }
            return true;
        }

        /// <summary>
        /// Creates the file and returns at once; a worker then writes the recorded seconds of the
        /// channel inside [startTime, endTime], DownloadBytesPerSecond bytes each, in about ten
        /// chunks 100 ms apart, calling cb after each chunk and closing the file at the end.
        /// </summary>
        public static IntPtr DownloadByTime(IntPtr loginID, int channel, EM_QUERY_RECORD_TYPE type, DateTime startTime, DateTime endTime, string savedFileName, fTimeDownLoadPosCallBack cb)
        {
            lock (sync)
            {
                Find(logins, loginID, "login");
                CheckChannel(channel);

                long recordedTicks = 0;
                foreach (var recording in Recordings(channel, startTime, endTime))
                {
                    var from = recording.Start > startTime ? recording.Start : startTime;
                    var to = recording.End < endTime ? recording.End : endTime;
                    recordedTicks += (to - from).Ticks;
                }
                long total = recordedTicks / TimeSpan.TicksPerSecond * DownloadBytesPerSecond;

                var file = new FileStream(savedFileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                var handle = NewHandle();
                var download = new Download(loginID);
                var info = ToRecordInfo(startTime, endTime);
                download.Worker = new Thread(() => WriteDownload(handle, download, file, (uint)total, info, cb));
                download.Worker.IsBackground = true;
                downloads.Add(handle, download);
                download.Worker.Start();
                return handle;
            }
        }

        /// <summary>
        /// Stops the worker if it is still writing, waits for it (unless called from its own
        /// callback), which closes the file, and releases the handle. Also needed after a download
        /// has finished.
        /// </summary>
        public static bool StopDownload(IntPtr fileHandle)
        {
            Download download;
            lock (sync)
            {
                download = Find(downloads, fileHandle, "download");
                downloads.Remove(fileHandle);
            }
            download.Stop();
            return true;
        }

        static void WriteDownload(IntPtr handle, Download download, FileStream file, uint total, NET_RECORDFILE_INFO info, fTimeDownLoadPosCallBack cb)
        {
            try
            {
                uint chunk = (uint)((total + DownloadChunks - 1L) / DownloadChunks);
                var zeros = new byte[Math.Min(chunk, 64u * 1024)];
                uint written = 0;
                do
                {
                    if (download.WaitForStop(DownloadChunkIntervalMs))
                    {
                        return;
                    }

                    uint size = Math.Min(chunk, total - written);
                    for (uint left = size; left > 0; )
                    {
                        int part = (int)Math.Min(left, (uint)zeros.Length);
                        file.Write(zeros, 0, part);
                        left -= (uint)part;
                    }
                    file.Flush();
                    written += size;

                    if (cb != null)
                    {
                        cb(handle, total, written, 0, info, IntPtr.Zero);
                    }
                }
                while (written < total);
            }
            catch (Exception)
            {
                // A failed write or a throwing callback ends the download early; nothing may
                // escape a worker thread.
            }
            finally
            {
                file.Dispose();
            }
        }

        /// <summary>
        /// Every scheduled recording of the channel, day by day, that overlaps [from, to], from the
        /// day before, whose recording may run past midnight into from's day.
        /// </summary>
        static IEnumerable<(DateTime Start, DateTime End)> Recordings(int channel, DateTime from, DateTime to)
        {
            var schedule = DHRecorderSettings.GetSchedule(channel);
            for (var day = from.Date.AddDays(-1); day <= to.Date; day = day.AddDays(1))
            {
                foreach (var slot in schedule)
                {
                    var start = day + slot.Start;
                    var end = day + slot.End;
                    if (start < to && end > from)
                    {
                        yield return (start, end);
                    }
                }
            }
        }

        static NET_RECORDFILE_INFO ToRecordInfo(DateTime start, DateTime end)
        {
            var info = new NET_RECORDFILE_INFO();
            info.starttime = NET_TIME.FromDateTime(start);
            info.endtime = NET_TIME.FromDateTime(end);
            return info;
        }

        static IntPtr NewHandle()
        {
            return new IntPtr(++lastHandle);
        }

        static T Find<T>(Dictionary<IntPtr, T> table, IntPtr handle, string what)
        {
            T value;
            if (!table.TryGetValue(handle, out value))
            {
                throw new DHNETClientException(ErrorInvalidHandle, "No open " + what + " has handle " + handle + ".");
            }
            return value;
        }

        static List<T> RemoveAllOf<T>(Dictionary<IntPtr, T> table, IntPtr loginID) where T : OpenedUnderLogin
        {
            var removed = new List<T>();
            foreach (var pair in new List<KeyValuePair<IntPtr, T>>(table))
            {
                if (pair.Value.LoginID == loginID)
                {
                    table.Remove(pair.Key);
                    removed.Add(pair.Value);
                }
            }
            return removed;
        }

        static void CheckChannel(long channel)
        {
            if (channel < 0 || channel >= DHRecorderSettings.ChannelCount)
            {
                throw new DHNETClientException(ErrorInvalidChannel, "Channel " + channel + " is not one of the recorder's " + DHRecorderSettings.ChannelCount + " channels.");
            }
        }

        sealed class LoginState
        {
            public readonly Dictionary<EM_USEDEV_MODE, int> Modes = new Dictionary<EM_USEDEV_MODE, int>();
        }

        abstract class OpenedUnderLogin
        {
            protected OpenedUnderLogin(IntPtr loginID)
            {
                LoginID = loginID;
            }

            public IntPtr LoginID { get; }
        }

        sealed class RealPlay : OpenedUnderLogin
        {
            public RealPlay(IntPtr loginID) : base(loginID)
            {
            }

            public FileStream Recording { get; set; }

            public void CloseRecording()
            {
                if (Recording != null)
                {
                    Recording.Dispose();
                    Recording = null;
                }
            }
        }

        /// <summary>
        /// The position is an anchor plus the time played since, times the speed; every change
        /// of state moves the anchor to the current position first.
        /// </summary>
        sealed class PlayBack : OpenedUnderLogin
        {
            readonly Stopwatch sinceAnchor = new Stopwatch();
            DateTime anchor;
            int speedStep;
            bool paused;

            public PlayBack(IntPtr loginID, DateTime start, DateTime end) : base(loginID)
            {
                Start = start;
                End = end;
                anchor = start;
                sinceAnchor.Start();
            }

            public DateTime Start { get; }

            public DateTime End { get; }

            /// <summary>
            /// Capped at End.
            /// </summary>
            public DateTime Position
            {
                get
                {
                    double played = sinceAnchor.Elapsed.Ticks * Math.Pow(2, speedStep);
                    if (played >= (End - anchor).Ticks)
                    {
                        return End;
                    }
                    return anchor + TimeSpan.FromTicks((long)played);
                }
            }

            public bool Control(PlayBackType type)
            {
                anchor = Position;
                sinceAnchor.Reset();
                bool done = true;
                switch (type)
                {
                    case PlayBackType.Play:
                        paused = false;
                        break;
                    case PlayBackType.Pause:
                        paused = true;
                        break;
                    case PlayBackType.Fast:
                        done = speedStep < MaxSpeedStep;
                        if (done)
                        {
                            speedStep++;
                        }
                        break;
                    case PlayBackType.Slow:
                        done = speedStep > -MaxSpeedStep;
                        if (done)
                        {
                            speedStep--;
                        }
                        break;
                    case PlayBackType.Normal:
                        speedStep = 0;
                        break;
                    default:
                        done = false;
                        break;
                }
                if (!paused)
                {
                    sinceAnchor.Start();
                }
                return done;
            }
        }

        sealed class Download : OpenedUnderLogin
        {
            readonly object gate = new object();
            bool stopping;

            public Download(IntPtr loginID) : base(loginID)
            {
            }

            public Thread Worker { get; set; }

            /// <summary>
            /// Waits up to the given time; true once Stop has been called.
            /// </summary>
            public bool WaitForStop(int milliseconds)
            {
                lock (gate)
                {
                    if (!stopping)
                    {
                        Monitor.Wait(gate, milliseconds);
                    }
                    return stopping;
                }
            }

            public void Stop()
            {
                lock (gate)
                {
                    stopping = true;
                    Monitor.PulseAll(gate);
                }
                if (Thread.CurrentThread != Worker)
                {
                    Worker.Join();
                }
            }
        }
    }
}
