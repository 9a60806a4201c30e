/*
 * Drives recorded-video playback and download for one playback provider at a time, and exposes
 * them to a WPF view through bindable properties and Prism commands. Handlers for the provider
 * loaded and unloaded events fill or clear the channel, record-type and stream-type lists. They
 * also keep the client service whose GUID is passed when starting playback, querying time blocks
 * and starting a download. StartPlayBack and StopPlayBack own _playProcess, and the play, pause
 * and speed controls act only while it is set. A 500 ms DispatcherTimer polls the played time, and
 * the view answers through three delegates and TimeClickEvent, which restarts playback at a
 * clicked time.
 */
using CDFCCultures.Managers;
using EventLogger;
using NinjaPlayer.Contracts;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.PlayBack;
using NinjaPlayer.Contracts.PlayBack.Events;
using NinjaPlayer.Contracts.Shell;
using NinjaPlayerShell.PlayBack.Events;
using NinjaPlayerShell.PlayBack.Models;
using Ookii.Dialogs.Wpf;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Threading;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace NinjaPlayerShell.PlayBack.ViewModels
{
    [Export]
    public class PlayBackViewModel : BindableBase, IPartImportsSatisfiedNotification
    {
        IPlayBackService _playBackService;
        private readonly IShellService _shellService;
        /// <summary>
        /// Client service of the currently loaded provider. The loaded event sets it and the unload
        /// event clears it. StartPlayBack and StopPlayBack return at once while it is null.
        /// </summary>
        IPlayBackClientService _curplayBackClientService;

        /// <summary>
        /// Rebuilt on each provider load, with one entry per channel numbered from 0.
        /// </summary>
        public ObservableCollection<PlayBackChannelModel> Channels { get; set; } = new ObservableCollection<PlayBackChannelModel>();

        public ObservableCollection<OptionType> RecordTypes { get; set; } = new ObservableCollection<OptionType>();

        public ObservableCollection<OptionType> StreamTypes { get; set; } = new ObservableCollection<OptionType>();

        /// <summary>
        /// Polls the played time. StopPlayBack and a timeline click stop it, and StartPlayBack
        /// starts it again.
        /// </summary>
        DispatcherTimer m_DispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Handle of the running playback. It is non-null only between StartPlayBack and a
        /// successful StopPlayBack. Play, pause and speed changes all require it.
        /// </summary>
        PlayBackProcess _playProcess;

        /// <summary>
        /// Offset into PlayDate where playback starts. A timeline click sets it, and a successful
        /// stop or an unload clears it.
        /// </summary>
        public TimeSpan? m_PlayBack_StartSpan;
        public TimeSpan? m_PlayBack_EndTime;

        /// <summary>
        /// 获取回放进度事件
        /// </summary>
        public EventHandler<System.Collections.Generic.IEnumerable<TimeBlockArg>> PlayBackTimeBlocksRefresh;

        /// <summary>
        /// 设置当前时间委托
        /// </summary>
        public Action<TimeSpan> SetCurrentTime { get; set; }



        /// <summary>
        /// 查是否有时间块委托
        /// </summary>
        public Func<TimeSpan, bool> IsTimeExists { get; set; }

        private void DayTimePicker_OnTimeClick(object sender, TimeSpan e)
        {
            if (IsTimeExists?.Invoke(e) ?? false)
            {
                m_DispatcherTimer.Stop();
            }
        }

        /// <summary>
        /// MEF supplies both services. Event subscriptions and the timer wait for
        /// OnImportsSatisfied.
        /// </summary>
        [ImportingConstructor]
        public PlayBackViewModel(IPlayBackService playBackService, IShellService shellService)
        {
            _playBackService = playBackService;
            _shellService = shellService;
        }

        /// <summary>
        /// MEF calls this once all imports are set. The timer starts at once, and its ticks do
        /// nothing until a playback process exists.
        /// </summary>
        public void OnImportsSatisfied()
        {
            InitializeEvents();
            DispatcherTimerInit();
        }

        private void DispatcherTimerInit()
        {
            m_DispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
            m_DispatcherTimer.Tick += DispatcherTimer_Tick;
            m_DispatcherTimer.Start();
        }

        //获取回放视频时间
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Any exception from the service or from the view delegate is swallowed, so a failed
            // poll only skips that tick.
            try
            {
                if (_playProcess == null)
                {
                    return;
                }
                var playTime = _playBackService.GetPlayedTime(_playProcess);
                // Only a TimeSpan result is forwarded; null or any other value skips this tick.
                if (!(playTime is TimeSpan ts))
                {
                    return;
                }
                SetCurrentTime?.Invoke(ts);

            }
            catch { }
        }

        /// <summary>
        /// Asks the service for the recorded blocks of the selected channel on PlayDate and hands
        /// them to the view through PlayBackTimeBlocksRefresh. The shell is held in its wait state
        /// meanwhile.
        /// </summary>
        public void QueryTimeBlock()
        {
            _shellService.SetUIWait();

            // A null PlayDate, channel or client service throws inside this try. It ends in the
            // message box below, and the wait state is still cleared afterwards.
            try
            {
                var startDate = PlayDate.Value;
                // The window covers the whole day: a PlayDate at midnight gives an end of 23:59:59
                // on the same day.
                var endDate = startDate.AddDays(1).AddSeconds(-1);
                var timeBlocks = _playBackService.QueryTimeBlocks(_curplayBackClientService.GUID,
                                                                  SelectedPlayChannel.ChannelNo,
                                                                  startDate,
                                                                  endDate);

                // A null result is reported, and the wait state is cleared here because the return
                // skips the final call.
                if (timeBlocks == null)
                {
                    MsgBoxService.ShowError($"{nameof(timeBlocks)} is null.");
                    _shellService.SetUIUnWait();
                    return;
                }

                PlayBackTimeBlocksRefresh?.Invoke(this, timeBlocks);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            _shellService.SetUIUnWait();
        }

        /// <summary>
        /// Each provider event has several handlers. The loaded ones rebuild channels, record types
        /// and stream types. The unloaded ones clear them, stop playback and reset the speed.
        /// </summary>
        private void InitializeEvents()
        {
            // open network play back
            PubEventHelper.GetEvent<PlayBackProviderLoadedEvent>()?.Subscribe(tuple =>
            {
                Channels.Clear();
                // The client service is kept even when the info part is null; the channel list
                // then stays empty.
                _curplayBackClientService = tuple.Item1;
                var playBackInfo = tuple.Item2;
                if (playBackInfo == null)
                {
                    return;
                }
                // Channel numbers run from 0 to ChannelCount-1. For example, a count of 4 gives
                // channels 0 to 3, labeled with 1 to 4.
                for (var i = 0; i < playBackInfo.ChannelCount; i++)
                {
                    Channels.Add(new PlayBackChannelModel()
                    {
                        ChannelNo = i,
                    });
                }
                if (Channels.Count != 0)
                {
                    // Preselects the first channel, so queries, playback and download have a
                    // channel without any user choice.
                    SelectedPlayChannel = Channels[0];
                }
            });

            PubEventHelper.GetEvent<PlayBackProviderUnLoadedEvent>()?.Subscribe(() =>
            {
                Channels.Clear();
                _curplayBackClientService = null;
            });

            #region
            PubEventHelper.GetEvent<PlayBackProviderUnLoadedEvent>()?.Subscribe(() =>
            {
                // Stops playback and clears the start offset, so the next playback starts at the
                // beginning of PlayDate.
                StopPlayBack();
                m_PlayBack_EndTime = null;
                m_PlayBack_StartSpan = null;
            });

            PubEventHelper.GetEvent<PlayBackProviderLoadedEvent>()?.Subscribe(tuple =>
            {
                RecordTypes.Clear();
                StreamTypes.Clear();
                var playBackInfo = tuple.Item2;

                if (playBackInfo == null)
                {
                    return;
                }

                if (playBackInfo.RecordTypes != null)
                {
                    foreach (var type in playBackInfo.RecordTypes)
                    {
                        RecordTypes.Add(type);
                    }
                    // The first type is selected only when the list is non-empty. A null list
                    // leaves the current selection as it is.
                    if (RecordTypes.Count != 0)
                    {
                        SelectedRecordType = RecordTypes[0];
                    }
                }
                if (playBackInfo.StreamTypes != null)
                {
                    foreach (var type in playBackInfo.StreamTypes)
                    {
                        StreamTypes.Add(type);
                    }
                    if (StreamTypes.Count != 0)
                    {
                        SelectedStreamType = StreamTypes[0];
                    }
                }
            });

            PubEventHelper.GetEvent<PlayBackProviderUnLoadedEvent>()?.Subscribe(() =>
            {
                SelectedRecordType = null;
                SelectedStreamType = null;
                RecordTypes.Clear();
                StreamTypes.Clear();
            });

            // Writes _speed directly rather than through Speed, because the Speed setter goes to
            // SetPlaySpeed. SetPlaySpeed ignores requests when there is no process or IsPlaying is
            // false, so SpeedText is raised by hand here.
            PubEventHelper.GetEvent<PlayBackProviderUnLoadedEvent>()?.Subscribe(() =>
            {
                // set to default value
                SetProperty(ref _speed, PlaySpeed.Normal);
                RaisePropertyChanged(nameof(SpeedText));
            });
            #endregion

            // A click inside a recorded block restarts playback from PlayDate plus the clicked
            // time. A click outside any block, or with no IsTimeExists delegate set, is ignored.
            PubEventHelper.GetEvent<TimeClickEvent>()?.Subscribe(ts =>
             {
                 if (IsTimeExists?.Invoke(ts.Value) ?? false)
                 {
                     // The timer is stopped before the restart, and StartPlayBack starts it again.
                     m_DispatcherTimer.Stop();
                     // 先停止之前的回放
                     StopPlayBack();
                     // 使用当前时间点
                     m_PlayBack_StartSpan = ts;
                     // 开始回放
                     StartPlayBack();
                 }
             });


        }

        PlayBackChannelModel _selectedPlayChannel;
        /// <summary>
        /// Channel used for time-block queries, playback and download; each provider load selects
        /// the first one.
        /// </summary>
        public PlayBackChannelModel SelectedPlayChannel
        {
            get { return _selectedPlayChannel; }
            set
            {
                SetProperty(ref _selectedPlayChannel, value);
            }
        }

        OptionType _selectedRecordType;
        public OptionType SelectedRecordType
        {
            get { return _selectedRecordType; }
            set
            {
                SetProperty(ref _selectedRecordType, value);
            }
        }

        OptionType _selectedStreamType;
        public OptionType SelectedStreamType
        {
            get { return _selectedStreamType; }
            set
            {
                SetProperty(ref _selectedStreamType, value);
            }
        }

        DateTime? _playDate = DateTime.Today;
        /// <summary>
        /// Day used for queries, playback and download. It starts as today at midnight, and
        /// StartPlayBack adds m_PlayBack_StartSpan to it.
        /// </summary>
        public DateTime? PlayDate
        {
            get { return _playDate; }
            set
            {
                SetProperty(ref _playDate, value);
            }
        }

        DelegateCommand _startPlayBackCommand;
        public DelegateCommand StartPlayBackCommand
        {
            get
            {
                return _startPlayBackCommand ??
                    (_startPlayBackCommand = new DelegateCommand(() =>
                    {
                        StartPlayBack();
                    }));
            }
        }

        /// <summary>
        /// Starts playback of the selected channel from PlayDate plus m_PlayBack_StartSpan,
        /// replacing any running playback, then refreshes the time blocks.
        /// </summary>
        private void StartPlayBack()
        {
            if (_curplayBackClientService == null)
            {
                return;
            }
            if (!m_DispatcherTimer.IsEnabled)
            {
                m_DispatcherTimer.Start();
            }
            if (PlayDate == null)
            {
                return;
            }
            // A running process is stopped before a new one is started.
            if (_playProcess != null)
            {
                StopPlayBack();
            }

            try
            {
                // The client creates a new view for each playback. If it returns null, the
                // PlayView getter falls back to a black rectangle.
                PlayView = _curplayBackClientService?.CreatePlayView();
                // For example, PlayDate at midnight with a start span of 08:30 starts at 08:30
                // that day, and with no span it starts at midnight. A null SelectedPlayChannel
                // throws here and is reported below.
                _playProcess = _playBackService.StartPlayBack(
                    _curplayBackClientService.GUID,
                    PlayView,
                    new PlayBackSetting()
                    {
                        ChannelNo = SelectedPlayChannel.ChannelNo,
                        StartDate = PlayDate.Value + (m_PlayBack_StartSpan ?? TimeSpan.Zero),
                        RecordType = SelectedRecordType,
                        StreamType = SelectedStreamType
                    });

                QueryTimeBlock();

                // IsPlaying is set only when starting did not throw; QueryTimeBlock catches its
                // own errors.
                IsPlaying = true;
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message, nameof(StartPlayBack));
                MsgBoxService.Show(ex.Message);
            }

        }

        DelegateCommand _stopPlayBackCommand;
        public DelegateCommand StopPlayBackCommand
        {
            get
            {
                return _stopPlayBackCommand ??
                    (_stopPlayBackCommand = new DelegateCommand(() =>
                    {
                        StopPlayBack();
                    }));
            }
        }

        /// <summary>
        /// Clears the timeline and the current time, then asks the service to stop. Only a
        /// successful stop releases _playProcess, resets the start span and clears IsPlaying. After
        /// a failed stop the process stays set, and a later call tries again.
        /// </summary>
        private void StopPlayBack()
        {
            if (_playProcess == null)
            {
                return;
            }

            if (_curplayBackClientService == null)
            {
                return;
            }
            if (m_DispatcherTimer.IsEnabled)
            {
                m_DispatcherTimer.Stop();
            }
            // Passes null as the block list, so subscribers must accept null.
            PlayBackTimeBlocksRefresh?.Invoke(this, null);

            SetCurrentTime?.Invoke(TimeSpan.Zero);

            try
            {
                if (_playBackService.StopPlayBack(_playProcess))
                {
                    _playProcess = null;
                    m_PlayBack_StartSpan = null;
                    IsPlaying = false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message, nameof(StopPlayBack));
                MsgBoxService.Show(ex.Message);
            }
        }

        bool _isPlaying;
        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { SetProperty(ref _isPlaying, value); }
        }

        #region 播放控制

        /// <summary>
        /// 执行播放控制，成功后调用 act
        /// </summary>
        /// <param name="proAct"></param>
        /// <param name="act"></param>
        private void SetPlayControl(Func<PlayBackProcess, bool> proAct, Action act = null)
        {
            // Does nothing when there is no running process or no control function.
            if (_playProcess == null)
            {
                return;
            }

            if (proAct == null)
            {
                return;
            }

            try
            {
                // act follows only a control that succeeded.
                if (proAct.Invoke(_playProcess))
                {
                    act?.Invoke();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message, nameof(SetPlayControl));
                MsgBoxService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Enabled only when a process exists and playback is not running. ObservesProperty
        /// re-evaluates this whenever IsPlaying changes.
        /// </summary>
        DelegateCommand _playCommand;
        public DelegateCommand PlayCommand
        {
            get
            {
                return _playCommand ??
                    (_playCommand = new DelegateCommand(() =>
                    {
                        SetPlayControl(_playBackService.Play, () => IsPlaying = true);
                    }, () => !IsPlaying && _playProcess != null)).ObservesProperty(() => IsPlaying);
            }
        }

        DelegateCommand _pauseCommand;

        /// <summary>
        /// Mirror of PlayCommand: it is enabled while playing, and a successful pause clears
        /// IsPlaying.
        /// </summary>
        public DelegateCommand PauseCommand
        {
            get
            {
                return _pauseCommand ??
                    (_pauseCommand = new DelegateCommand(() =>
                   {
                       SetPlayControl(_playBackService.Pause, () => IsPlaying = false);
                   }, () => IsPlaying && _playProcess != null)).ObservesProperty(() => IsPlaying);
            }
        }

        /// <summary>
        /// Display label for Speed; a value outside the listed members gives an empty string.
        /// </summary>
        public string SpeedText
        {
            get
            {
                switch (Speed)
                {
                    case PlaySpeed.Slow16X:
                        return "1/16";
                    case PlaySpeed.Slow8X:
                        return "1/8X";
                    case PlaySpeed.Slow4X:
                        return "1/4X";
                    case PlaySpeed.Slow2X:
                        return "1/2X";
                    case PlaySpeed.Normal:
                        return "1X";
                    case PlaySpeed.Fast2X:
                        return "2X";
                    case PlaySpeed.Fast4X:
                        return "4X";
                    case PlaySpeed.Fast8X:
                        return "8X";
                    case PlaySpeed.Fast16X:
                        return "16X";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Changed only by the service's answer in SetPlaySpeed or by the reset on unload.
        /// </summary>
        PlaySpeed _speed = PlaySpeed.Normal;
        /// <summary>
        /// Setting Speed does not store the value. It sends a request to the service, so with no
        /// process, or while not playing, the property keeps its old value.
        /// </summary>
        public PlaySpeed Speed
        {
            get { return _speed; }
            set
            {
                SetPlaySpeed(value);
            }
        }

        /// <summary>
        /// Stores the speed the service returns, which may differ from the one requested. A null
        /// return leaves Speed unchanged.
        /// </summary>
        public void SetPlaySpeed(PlaySpeed speed)
        {
            if (_playProcess == null)
            {
                return;
            }

            if (!IsPlaying)
            {
                return;
            }

            try
            {
                var ret = _playBackService.SetPlaySpeed(_playProcess, speed);
                if (ret != null)
                {
                    SetProperty(ref _speed, (PlaySpeed)ret);
                    RaisePropertyChanged(nameof(SpeedText));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message, nameof(SetPlaySpeed));
                MsgBoxService.ShowError(ex.Message);
            }
            // The Slow and Fast commands observe only IsPlaying, not Speed, so their bounds are
            // refreshed by hand after each attempt that reaches this point.
            SlowCommand.RaiseCanExecuteChanged();
            FastCommand.RaiseCanExecuteChanged();
        }

        DelegateCommand _slowCommand;
        public DelegateCommand SlowCommand
        {
            get
            {
                return _slowCommand ??
                    (_slowCommand = new DelegateCommand(() =>
                    {
                        // Relies on PlaySpeed ordering Slow16X lowest. Speed-- requests the enum
                        // value one below the current one, and this check keeps it from going
                        // below Slow16X.
                        if (Speed > PlaySpeed.Slow16X)
                        {
                            Speed--;
                        }
                    }, () => IsPlaying && _playProcess != null && Speed > PlaySpeed.Slow16X)).ObservesProperty(() => IsPlaying);
            }
        }

        DelegateCommand _fastCommand;
        public DelegateCommand FastCommand
        {
            get
            {
                return _fastCommand ??
                    (_fastCommand = new DelegateCommand(() =>
                    {
                        // Speed++ requests the enum value one above the current one, and this
                        // check keeps it from going past Fast16X.
                        if (Speed < PlaySpeed.Fast16X)
                        {
                            Speed++;
                        }
                    }, () => IsPlaying && _playProcess != null && Speed < PlaySpeed.Fast16X)).ObservesProperty(() => IsPlaying);
            }
        }

        UIElement _playView;
        public UIElement PlayView
        {
            get
            {
                // A black rectangle acts as placeholder until StartPlayBack sets the client's
                // view.
                return _playView ??
                    (_playView = new Rectangle()
                    {
                        Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black),
                    });
            }
            set { SetProperty(ref _playView, value); }
        }

        /// <summary>
        /// Localized header, looked up again on every read.
        /// </summary>
        public string Header
        {
            get
            {
                return ManagerLocator.FindResourceString("PlayBack");
            }
        }
        #endregion

        #region 下载

        private bool _isDownLoading;
        /// <summary>
        /// Setting it refreshes the enabled state of both download commands.
        /// </summary>
        public bool IsDownloading
        {
            get { return _isDownLoading; }
            set
            {
                SetProperty(ref _isDownLoading, value);
                DownloadCommand.RaiseCanExecuteChanged();
                StopDownloadCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The running download. While it is set, StartDownload refuses to start another, and only
        /// a successful StopDownload clears it.
        /// </summary>
        private DownloadProcess _downloadProcess;

        private DelegateCommand _downloadCommand;
        /// <summary>
        /// Asks for a target file, then runs the download inside a progress dialog. DoWork starts
        /// it through the shell service and reports progress from the process's update events. It
        /// then polls for exit and stops the download on exit or cancellation.
        /// </summary>
        public DelegateCommand DownloadCommand =>
            _downloadCommand ?? (_downloadCommand = new DelegateCommand(() =>
            {
                var dialog = new VistaSaveFileDialog();
                if (dialog.ShowDialog() == true)
                {
                    var processDialog = new CDFCMessageBoxes.MessageBoxes.ProgressMessageBox();
                    processDialog.DoWork += (ss, ee) =>
                    {
                        _shellService.Invoke(() =>
                        {
                            // When StartDownload produces no process, DoWork ends at once.
                            StartDownload(dialog.FileName);
                        });

                        // Kept here, since StopDownload clears the field.
                        var downloadProcess = _downloadProcess;
                        if (downloadProcess != null)
                        {
                            // The progress handler is attached from a thread-pool work item.
                            ThreadPool.QueueUserWorkItem(obj =>
                            {
                                downloadProcess.OnProcessUpdated += (xsender, e) =>
                                {
                                    // Progress is reported only before completion. For example,
                                    // 250 of 1000 gives 250 * 100 / 1000 = 25 percent, shown with
                                    // the text 250 / 1000.
                                    if (e.downloadedSize < e.totalSize)
                                    {
                                        processDialog.ReportProgress((int)(e.downloadedSize * 100 / e.totalSize),
                                            ManagerLocator.FindResourceString("DownloadingFile"), $"{e.downloadedSize} / {e.totalSize}");
                                    }
                                };
                            });

                            // Polls every 500 ms until the download exits or the user cancels; a
                            // null process counts as exited. An exited download is stopped, which
                            // releases it so the next download can start.
                            while (!processDialog.CancellationPending)
                            {
                                if (_downloadProcess?.HasExited ?? true)
                                {
                                    StopDownload();
                                    break;
                                }

                                Thread.Sleep(500);
                            }

                            if (processDialog.CancellationPending)
                            {
                                StopDownload();
                                // Blocks DoWork until the cancelled process has exited.
                                downloadProcess.WaitForExit();
                            }
                        }
                    };
                    processDialog.ShowDialog();
                }
            }));

        /// <summary>
        /// Starts a whole-day download of the selected channel to path, stopping any playback
        /// first. It returns without doing anything when PlayDate or the channel is missing, or
        /// when a download is still held.
        /// </summary>
        public void StartDownload(string path)
        {
            if (PlayDate == null)
            {
                return;
            }

            if (SelectedPlayChannel == null)
            {
                return;
            }

            if (_downloadProcess != null)
            {
                return;
            }

            if (_playProcess != null)
            {
                StopPlayBack();
            }

            try
            {
                // For example, PlayDate at midnight gives a window from midnight to 23:59:59 of
                // that day. A null client service throws here and is shown below.
                var downloadSetting = new DownloadSetting(PlayDate.Value, PlayDate.Value.AddDays(1).AddSeconds(-1), SelectedPlayChannel.ChannelNo, path);
                _downloadProcess = _playBackService.StartDownload(_curplayBackClientService.GUID, downloadSetting);

                // IsDownloading reflects whether the service returned a process.
                IsDownloading = _downloadProcess != null;
            }
            catch (Exception ex)
            {
                MsgBoxService.ShowError(ex.Message);
                Logger.WriteCallerLine(ex.Message, nameof(StartDownload));
            }
        }

        DelegateCommand _stopDownloadCommand;
        public DelegateCommand StopDownloadCommand =>
            _stopDownloadCommand ?? (_stopDownloadCommand = new DelegateCommand(() =>
            {
                StopDownload();
            }, () => IsDownloading));

        /// <summary>
        /// IsDownloading is cleared even when the service reports failure, but the process is
        /// released only on success. StartDownload stays blocked until a later stop succeeds.
        /// </summary>
        public void StopDownload()
        {
            if (_downloadProcess == null)
            {
                return;
            }

            try
            {
                if (_playBackService.StopDownload(_downloadProcess))
                {
                    _downloadProcess = null;
                }
                IsDownloading = false;
            }
            catch (Exception ex)
            {
                Logger.WriteCallerLine(ex.Message, nameof(StopDownload));
                MsgBoxService.ShowError(ex.Message);
            }
        }
        #endregion
    }
}
