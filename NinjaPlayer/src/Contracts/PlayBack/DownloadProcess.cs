/*
 * Tracks one download as if it were a process: TotalSize is set, then CurSize is raised, and each
 * set raises OnProcessUpdated with both sizes. Callers poll HasExited or block in WaitForExit. The
 * exit signal is a manual-reset event that nothing resets, so once a download has exited it stays
 * exited.
 */
using System;
using System.Threading;

namespace NinjaPlayer.Contracts.PlayBack
{
    /// <summary>
    /// 下载进程：works like a process, it has exited once CurSize reaches TotalSize or after Kill.
    /// </summary>
    public class DownloadProcess
    {
        readonly ManualResetEvent _exited = new ManualResetEvent(false);
        long _totalSize;
        long _curSize;

        public object Info { get; set; }

        public string GUID { get; set; }

        public event EventHandler<DownloadProgressEventArgs> OnProcessUpdated;

        public long TotalSize
        {
            get { return _totalSize; }
            set
            {
                _totalSize = value;
                OnProcessUpdated?.Invoke(this, new DownloadProgressEventArgs(_totalSize, _curSize));
            }
        }

        public long CurSize
        {
            get { return _curSize; }
            set
            {
                _curSize = value;
                // Compared against the total held now, so TotalSize must be set first: while it is
                // still 0, any CurSize of 0 or more ends the process. With a total of 640, a
                // CurSize of 640 ends it.
                if (_curSize >= _totalSize)
                {
                    _exited.Set();
                }
                OnProcessUpdated?.Invoke(this, new DownloadProgressEventArgs(_totalSize, _curSize));
            }
        }

        /// <summary>
        /// WaitOne(0) only checks the signal and never blocks.
        /// </summary>
        public bool HasExited => _exited.WaitOne(0);

        public void WaitForExit()
        {
            _exited.WaitOne();
        }

        /// <summary>
        /// Ends the process without touching the sizes, so no update is raised and CurSize may stay
        /// below TotalSize.
        /// </summary>
        public void Kill()
        {
            _exited.Set();
        }
    }

    public class DownloadProgressEventArgs : EventArgs
    {
        public DownloadProgressEventArgs(long totalSize, long downloadedSize)
        {
            this.totalSize = totalSize;
            this.downloadedSize = downloadedSize;
        }

        public readonly long totalSize;

        public readonly long downloadedSize;
    }
}
