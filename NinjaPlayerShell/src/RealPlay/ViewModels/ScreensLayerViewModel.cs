/*
 * View model for a fixed grid of screens. Each rebuild fills Screens with MaxScreenCount
 * ScreenModel entries: black rectangles until a RealPlayLoadedEvent brings a provider, whose
 * CreatePlayView then supplies each screen's view, and black rectangles again after
 * RealPlayUnLoadedEvent. SingleScreenViewModel holds a single ScreenModel of its own.
 */
using EventLogger;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.MVVM;
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayer.Contracts.RealPlay.Events;
using NinjaPlayerShell.RealPlay.Models;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NinjaPlayerShell.RealPlay.ViewModels
{
    /// <summary>
    /// 窗口切换的ViewModel
    /// </summary>
    [Export]
    public class ScreensLayerViewModel : BindableBase, IViewRegion
    {
        IRealPlayService _realPlayService;
        IRealPlayClientService _curPlayerClientService;

        /// <summary>
        /// 窗口模型集合
        /// </summary>

        public ObservableCollection<ScreenModel> Screens { get; set; }
            = new ObservableCollection<ScreenModel>();

        /// <summary>
        /// 当前所用的窗口模型
        /// </summary>
        ScreenModel _selectedScreen;
        public ScreenModel SelectedScreen
        {
            get => _selectedScreen;
            set => SetProperty(ref _selectedScreen, value);
        }

        /// <summary>
        /// Every rebuild adds exactly this many screens; for example, 9 screens means
        /// CreatePlayView is called 9 times per load.
        /// </summary>
        const int MaxScreenCount = 9;

        /// <summary>
        /// Matches the "ScreensView" contract name exported by the ScreensLayer view.
        /// </summary>
        public string ViewName
        {
            get
            {
                return "ScreensView";
            }
        }

        [ImportingConstructor]
        public ScreensLayerViewModel(IRealPlayService realPlayService)
        {
            _realPlayService = realPlayService;
            InitializeEvents();
            // Events are subscribed before the first build, which shows nine black placeholders.
            InitializeScreens();
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitializeEvents()
        {
            // A loaded provider refills every screen with a play view of its own.
            PubEventHelper.GetEvent<RealPlayLoadedEvent>()?.Subscribe(((IRealPlayClientService NewPlayerService, RealPlayInfo PlayerInfo) realPlayInfo) =>
            {
                _curPlayerClientService = realPlayInfo.NewPlayerService;
                // The method group is passed, so a fresh view is created for each screen rather
                // than one shared view.
                InitializeScreens(_curPlayerClientService.CreatePlayView);
            });
            PubEventHelper.Subscribe<RealPlayUnLoadedEvent>(() =>
            {
                _curPlayerClientService = null;
                InitializeScreens();
            });
        }

        /// <summary>
        /// 初始化所有的窗口
        /// </summary>
        public void InitializeScreens(Func<UIElement> uiElemFunc = null)
        {
            // The same collection instance is cleared and refilled, so bindings to Screens see the
            // changes through collection notifications; the Screens setter raises none.
            Screens.Clear();
            for (int i = 0; i < MaxScreenCount; i++)
            {
                // A black Rectangle stands in when no factory is given or the factory returns
                // null.
                Screens.Add(new ScreenModel
                {
                    View = uiElemFunc?.Invoke() ?? new Rectangle { Fill = new SolidColorBrush { Color = Colors.Black } }
                });
            }

            // The first screen is selected after each rebuild; it is not null because nine screens
            // were just added.
            SelectedScreen = Screens.FirstOrDefault();
        }
    }

    /// <summary>
    /// 单屏幕的ViewModel
    /// </summary>
    [Export]
    public class SingleScreenViewModel : BindableBase, IViewRegion
    {
        ScreenModel _screen;
        public ScreenModel Screen
        {
            get => _screen;
            set => SetProperty(ref _screen, value);
        }

        public string ViewName
        {
            get
            {
                return "SingleScreenView";
            }
        }

    }
}
