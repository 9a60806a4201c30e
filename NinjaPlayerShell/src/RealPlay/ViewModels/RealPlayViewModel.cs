/*
 * View model for the live-view tab. It fills the channel list and enables itself when a
 * RealPlayLoadedEvent arrives, then clears and disables itself on RealPlayUnLoadedEvent. Choosing
 * a channel frees the selected screen and any screen already showing that channel. It then starts
 * a preview on the selected screen through IRealPlayService, using the GUID of the provider kept
 * from the load event. The commands act on the screen selected in ScreensLayerViewModel: stop,
 * stop all, save or stop saving the stream, and capture. Event subscription waits for
 * OnImportsSatisfied, so the imported screen view models are set before any handler runs.
 */
using Microsoft.Win32;
using NinjaPlayer.Contracts;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.MVVM;
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayer.Contracts.RealPlay.Events;
using NinjaPlayerShell.RealPlay.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Prism.Regions;
using System.IO;



namespace NinjaPlayerShell.RealPlay.ViewModels
{
    /// <summary>
    /// 实时监控的ViewModel
    /// </summary>
    [Export]
    public class RealPlayViewModel : BindableBase, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// 当前的播放界面
        /// </summary>
        private IViewRegion _curPlayRegion;

        /// <summary>
        /// 实时监控服务
        /// </summary>
        IRealPlayService _realPlayService;

        /// <summary>
        /// 当前的设备提供者
        /// </summary>
        IRealPlayClientService _curRealPlayServiceProvider;

        /// <summary>
        /// 通道列表
        /// </summary>
        public ObservableCollection<RealPlayChannelModel> Channels { get; set; } = new ObservableCollection<RealPlayChannelModel>();

        /// <summary>
        /// MEF builds this through the constructor, then sets the imported properties afterwards.
        /// </summary>
        [ImportingConstructor]
        public RealPlayViewModel(IRealPlayService realPlayService)
        {
            // The service is required and is used by every preview, stop, save and capture action.
            if (realPlayService == null) throw new ArgumentNullException(nameof(realPlayService));
            _realPlayService = realPlayService;
        }

        /// <summary>
        /// 播放面板ViewModel
        /// </summary>
        [Import]
        public ScreensLayerViewModel ScreensLayerViewModel { get; private set; }

        [Import]
        public SingleScreenViewModel SingleScreenViewModel { get; private set; }


        /// <summary>
        /// 当前的播放界面
        /// </summary>
        public IViewRegion CurPlayRegion
        {
            // The getter returns the stored region without any lookup.
            get { return _curPlayRegion; }
            // The setter raises no property change; it navigates "PlayRegion" to the new region's
            // view and does not compare with the old value, so setting the same region navigates
            // again. Null is stored without navigating.
            set
            {
                _curPlayRegion = value;

                if (_curPlayRegion != null)
                    RegionHelper.RequestNavigate("PlayRegion", _curPlayRegion.ViewName);
            }
        }

        /// <summary>
        /// Called once all imports are set, which is the earliest point at which the handlers can
        /// rely on ScreensLayerViewModel.
        /// </summary>
        public void OnImportsSatisfied()
        {
            InitializeEvents();
        }

        private void InitializeEvents()
        {
            //设备提供者加载事件
            PubEventHelper.GetEvent<RealPlayLoadedEvent>()?.Subscribe(tuple =>
            {
                // Clearing first keeps a repeated load event from appending a second set of
                // channels.
                Channels.Clear();

                // A ChannelCount of 4 yields models numbered 0 to 3, which appear as labels 1 to
                // 4.
                for (int i = 0; i < tuple.Item2.ChannelCount; i++)
                {
                    Channels.Add(new RealPlayChannelModel() { ChannelNo = i });
                }

                // PlayStart reads this provider to get the GUID it passes to the real-play
                // service.
                _curRealPlayServiceProvider = tuple.Item1; //设备提供者

                // Enabling comes last, after the channel list and provider are in place.
                IsEnabled = true;
            });

            //设备提供者卸载事件
            PubEventHelper.GetEvent<RealPlayUnLoadedEvent>()?.Subscribe(() =>
            {
                // The provider is reset so that any preview request after unload is refused in
                // PlayStart.
                Channels.Clear();
                _curRealPlayServiceProvider = null;
                IsEnabled = false;
            });
        }

        /// <summary>
        /// 对应TabItem的Header
        /// </summary>
        /// <remarks>修改为自动计算的属性，原先会导致MyDropDownTapItem更新TabItem的Header产生异常</remarks>
        public string Header
        {
            get { return ResourceLocator.FindResourceString("RealPlay"); }
        }

        /// <summary>
        /// 当前选择的通道
        /// </summary>
        private RealPlayChannelModel _selectedChannel;

        /// <summary>
        /// 当前选择的通道
        /// </summary>
        public RealPlayChannelModel SelectedChannel
        {
            // The getter returns the stored channel without starting anything.
            get { return _selectedChannel; }
            set
            {
                // StartReal runs on every set, even when SetProperty finds the value unchanged, so
                // choosing the same channel again restarts its preview.
                SetProperty(ref _selectedChannel, value);

                StartReal();
            }
        }


        /// <summary>
        /// 开始实时预览
        /// </summary>
        /// <param name="view"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        public RealPlayProcess PlayStart(UIElement view, int channel)
        {
            // A screen with no view has nothing to render into, so no process is created.
            if (view == null) return null;

            // Without a loaded provider there is no GUID to route the request, so the user is told
            // and nothing starts.
            if (_curRealPlayServiceProvider == null)
            {
                string msg = string.Format("{0} can't be null.", nameof(_curRealPlayServiceProvider));

                EventLogger.Logger.WriteCallerLine(msg, nameof(PlayStart));

                // The null-conditional skips the message box when no message box service is
                // registered.
                GenericServiceStaticInstance<NinjaPlayer.Contracts.App.IMessageBoxService>.Current?.ShowError(msg);

                return null;
            }

            // The channel number is read from SelectedChannel, so the setter must have stored the
            // channel before this runs.
            RealPlaySetting setting = new RealPlaySetting()
            {
                ChannelNo = SelectedChannel.ChannelNo
            };

            // The returned process carries the handle needed later by stop, save and capture.
            return _realPlayService.RealStart(_curRealPlayServiceProvider.GUID, view, setting);
        }


        /// <summary>
        /// 停止实时预览
        /// </summary>
        /// <param name="process"></param>
        public bool RealStop(RealPlayProcess process)
        {
            // Passes the process straight to the service and returns its result.
            return _realPlayService.RealStop(process);
        }


        /// <summary>
        /// 关闭当前正在查看的实时监控
        /// </summary>
        private void StopScreen(ScreenModel screen)
        {
            // Screens with no running preview are skipped, so stopping an idle screen is harmless.
            if (screen == null) return;

            if (screen.RealPlayProcess == null) return;

            // Any exception from stopping is swallowed; the finally block still clears the screen
            // so it can be reused.
            try
            {
                RealStop(screen.RealPlayProcess);
            }
            catch
            {
            }
            finally
            {
                screen.RealPlayProcess = null;
                screen.Channel = null;
            }

            
        }

        /// <summary>
        /// 播放画面
        /// </summary>
        private void StartReal()
        {
            // Two stops keep each channel on at most one screen: the target screen is freed, then
            // any screen still holding this channel. The comparison is by reference, so only a
            // screen holding this same channel model matches.
            StopScreen(ScreensLayerViewModel?.SelectedScreen);

            StopScreen(ScreensLayerViewModel.Screens?.FirstOrDefault(p => p.Channel == this._selectedChannel));

            // A null selection ends here, after both stops, so clearing the selection also stops
            // those screens.
            if (_selectedChannel == null)
                return;

            // The selected screen is read again after the stops, which cleared its process and
            // channel fields.
            var selectedScreen = ScreensLayerViewModel?.SelectedScreen;

            var startView = selectedScreen?.View;

            if (selectedScreen == null)
                return;

            // A selected screen without a view is logged and skipped rather than given a null
            // render target.
            if (startView == null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(startView)} can't be null", nameof(StartReal));
                return;
            }

            // The screen is assigned only when a process comes back, so a failed start leaves it
            // empty after the earlier stop.
            RealPlayProcess process = PlayStart(startView, _selectedChannel.ChannelNo);

            if (process != null)
            {
                selectedScreen.RealPlayProcess = process;
                selectedScreen.Channel = _selectedChannel;
            }
        }

        /// <summary>
        /// Each command field is created on first access and reused afterwards, so bindings always
        /// see the same instance.
        /// </summary>
        private DelegateCommand _startRealCommand;

        public DelegateCommand StartRealCommand
        {
            get
            {
                // Wraps the same StartReal used by the SelectedChannel setter.
                return _startRealCommand ?? (_startRealCommand = new DelegateCommand(StartReal));
            }
        }

        /// <summary>
        /// Backing field for the command that sets the play region once the view has rendered.
        /// </summary>
        private DelegateCommand _contentRenderedCommand;

        public DelegateCommand ContentRenderedCommand
        {
            get {
                // Assigning CurPlayRegion triggers navigation to the screens layer, so the play
                // region is filled only after rendering.
                return _contentRenderedCommand ?? (_contentRenderedCommand = new DelegateCommand(() =>
                {
                    CurPlayRegion = ScreensLayerViewModel;
                }));
            }
        }


        /// <summary>
        /// 保存实时监控的数据
        /// </summary>
        private DelegateCommand _saveRealDataCommand;

        /// <summary>
        /// 保存实时监控的数据
        /// </summary>
        public DelegateCommand SaveRealDataCommand
        {
            get
            {
                return _saveRealDataCommand ?? (_saveRealDataCommand = new DelegateCommand(() =>
                {
                    // With no selected screen nothing happens, while a screen with no running
                    // preview shows a message instead.
                    if (ScreensLayerViewModel.SelectedScreen == null) return;

                    if (ScreensLayerViewModel.SelectedScreen.RealPlayProcess == null)
                    {
                        MsgBoxService.Show(ResourceLocator.FindResourceString("InvalidSaveDataScreen"));
                        return;
                    }

                    // Configure save file dialog box
                    var dlg = new Ookii.Dialogs.Wpf.VistaSaveFileDialog();
                    // The user is offered "data" as the default file name and picks the final path
                    // in the dialog.
                    dlg.FileName = "data"; // Default file name
                    dlg.Filter = "|*.dav"; // Filter files by extension

                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == true)
                    {
                        // Save document
                        string folder = RENMEREXCultures.Helpers.IOPathHelper.GetPathFromUrl(dlg.FileName);
                        // The target folder is created when missing before SaveReal is asked to
                        // write the file there.
                        try
                        {
                            if(!Directory.Exists(folder))
                            {
                                Directory.CreateDirectory(folder);
                            }
                            _realPlayService.SaveReal(this.ScreensLayerViewModel.SelectedScreen.RealPlayProcess, dlg.FileName);
                        }
                        catch (Exception ex)
                        {
                            // Failures from creating the folder or from SaveReal are both logged
                            // and shown to the user.
                            EventLogger.Logger.WriteCallerLine(ex.Message, nameof(SaveRealDataCommand));
                            MsgBoxService.ShowError(ex.Message);
                        }
                    }
                }));
            }

        }

        /// <summary>
        /// 停止保存实时监控的数据
        /// </summary>
        private DelegateCommand _stopSaveRealDataCommand;

        /// <summary>
        /// 停止保存实时监控的数据
        /// </summary>
        public DelegateCommand StopSaveRealDataCommand
        {
            get
            {
                return _stopSaveRealDataCommand ?? (_stopSaveRealDataCommand = new DelegateCommand(() =>
                {
                    // Reads whichever screen is selected when the command runs, not the screen
                    // where saving started.
                    var selectedScreen = this.ScreensLayerViewModel.SelectedScreen;

                    if (selectedScreen?.RealPlayProcess == null)
                    {
                        return;
                    }

                    // Only screens with a running preview reach this call; others return silently.
                    this._realPlayService.StopSaveReal(selectedScreen.RealPlayProcess);
                }));
            }
        }

        private DelegateCommand _stopRealCommand;

        public DelegateCommand StopRealCommand
        {
            get
            {
                return _stopRealCommand ?? (_stopRealCommand = new DelegateCommand(() =>
                {
                    // Stops only the selected screen, clearing its process and channel.
                    StopScreen(ScreensLayerViewModel.SelectedScreen);
                }));
            }
        }

        private DelegateCommand _stopAllRealCommand;

        public DelegateCommand StopAllRealCommand
        {
            get
            {
                return _stopAllRealCommand ?? (_stopAllRealCommand = new DelegateCommand(() =>
                {
                    // Each screen goes through StopScreen, so idle screens are skipped and
                    // failures on one screen do not stop the loop.
                    foreach (ScreenModel model in ScreensLayerViewModel?.Screens)
                    {
                        StopScreen(model);
                    }
                }));
            }
        }

        private DelegateCommand _captureCommand;

        public DelegateCommand CaptureCommand
        {
            get
            {
                return _captureCommand ?? (_captureCommand = new DelegateCommand(() =>
                {
                    var selectedScreen = this.ScreensLayerViewModel.SelectedScreen;

                    if (selectedScreen?.RealPlayProcess == null)
                    {
                        return;
                    }

                    // A single time reading supplies every part of the file name, so the parts
                    // stay consistent.
                    DateTime dtNow = DateTime.Now;

                    // The parts are not zero-padded, so a month of 3 and a day of 5 appear as
                    // "-3-5-"; two captures in the same second get the same name.
                    string filePath = string.Format("{0}-{1}-{2}-{3}-{4}-{5}", dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second) + ".jpg";

                    // The image goes to the process's current working directory, which can differ
                    // from the application folder.
                    this._realPlayService.Capture(selectedScreen.RealPlayProcess, $"{Environment.CurrentDirectory}/{filePath}");
                }));
            }
        }

        private DelegateCommand _switchSoundCommand;

        public DelegateCommand SwitchSoundCommand
        {
            get
            {
                // The command runs with an empty action, so executing it changes nothing.
                return _switchSoundCommand ?? (_switchSoundCommand = new DelegateCommand(() => {
                }));
            }
        }

        /// <summary>
        /// 是否可以监控
        /// </summary>
        private bool _isEnabled;

        /// <summary>
        /// 是否可以监控
        /// </summary>
        public bool IsEnabled
        {
            // Set to true by the load event and to false by the unload event; SetProperty raises
            // the change notification only when the value actually changes.
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }
    }
}
