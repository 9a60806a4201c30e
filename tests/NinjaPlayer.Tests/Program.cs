using NinjaPlayer.Clients;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.PlayBack;
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayer.DHNetSDK;
using NinjaPlayer.PlayBack;
using NinjaPlayer.RealPlay;
using NinjaPlayerShell.Client;
using NinjaPlayerShell.Client.ViewModels;
using NinjaPlayerShell.PlayBack;
using NinjaPlayerShell.RealPlay;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

// One program per test process, as on Windows: its services share one event aggregator.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NinjaPlayer.Tests
{
    /// <summary>
    /// The program's parts joined as its start joins them, over the stand-in recorder. Shown
    /// messages are kept in Messages; strings are their keys.
    /// </summary>
    sealed class Program : IMessageBoxService, IResourceLocator
    {
        public static readonly Program Current = new Program();

        public readonly List<string> Messages = new List<string>();
        public readonly DHClient Client;
        public readonly ClientService ClientService;
        public readonly DHRealPlayerClientService RealPlayer = new DHRealPlayerClientService();
        public readonly DHPlayBackClientService PlayBacker = new DHPlayBackClientService();
        public readonly RealPlayService RealPlayService;
        public readonly PlayBackService PlayBackService;
        public readonly LoginViewModel LoginViewModel;

        Program()
        {
            GenericServiceStaticInstance<IMessageBoxService>.Current = this;
            GenericServiceStaticInstance<IResourceLocator>.Current = this;
            Client = new DHClient();
            ClientService = new ClientService(new IClient[] { Client });
            RealPlayService = new RealPlayService(new IRealPlayClientService[] { RealPlayer }, ClientService);
            PlayBackService = new PlayBackService(new IPlayBackClientService[] { PlayBacker },
                new IPlayBackOptionProvider[] { new DHPlayBackOptionProvider() }, ClientService);
            LoginViewModel = new LoginViewModel(ClientService);
            LoginViewModel.OnImportsSatisfied();
        }

        public void Show(string error) => Messages.Add(error);

        public void ShowError(string error) => Messages.Add(error);

        public string FindResourceString(string key) => key;

        /// <summary>
        /// Fills the login dialog with the recorder's address and account (from its settings).
        /// </summary>
        public void FillLogin()
        {
            LoginViewModel.IPAddress = DHRecorderSettings.Address;
            LoginViewModel.Port = DHRecorderSettings.Port.ToString();
            LoginViewModel.UserName = DHRecorderSettings.UserName;
            LoginViewModel.PassWordFunc = () => DHRecorderSettings.PassWord;
        }

        public void LogIn()
        {
            if (ClientService.CurrentClient != null)
                ClientService.Logout();
            FillLogin();
            LoginViewModel.Login();
        }

        public void EnsureLoggedIn()
        {
            if (ClientService.CurrentClient == null)
                LogIn();
        }

        /// <summary>
        /// The process RealStart returns, built here since RealStart needs a WPF view.
        /// </summary>
        public RealPlayProcess OpenRealPlay(int channel)
        {
            EnsureLoggedIn();
            var handle = DHNETClient.StartRealPlay(Client.LoginHandle, channel, IntPtr.Zero, EM_RealPlayType.Realplay, null, null, IntPtr.Zero, 5000);
            return new RealPlayProcess()
            {
                Info = new DHRealPlayDevice() { IP = Client.Setting.IPAddress, LoginID = Client.LoginHandle, ChannelCount = Client.DeviceInfo.nChanNum, ChannelNum = channel, RealPlayHandle = handle },
                GUID = RealPlayer.GUID
            };
        }

        /// <summary>
        /// The process StartPlayBack returns for a day from start, built here since StartPlayBack
        /// needs a WPF view.
        /// </summary>
        public PlayBackProcess OpenPlayBack(int channel, DateTime start)
        {
            EnsureLoggedIn();
            var inInfo = new NET_IN_PLAY_BACK_BY_TIME_INFO() { stStartTime = NET_TIME.FromDateTime(start), stStopTime = NET_TIME.FromDateTime(start.AddDays(1)) };
            var outInfo = new NET_OUT_PLAY_BACK_BY_TIME_INFO();
            var handle = DHNETClient.PlayBackByTime(Client.LoginHandle, channel, inInfo, ref outInfo);
            return new PlayBackProcess() { Info = new DHPlayBackDevice() { PlayBackHandle = handle }, GUID = PlayBacker.GUID };
        }

        static Assembly presentationCore;

        /// <summary>
        /// .NET 10 on Linux has no WPF. The shell's services implement contracts whose methods take
        /// a UIElement, and loading them resolves that type, so this test run answers for
        /// PresentationCore with one empty UIElement. No WPF code runs in these tests.
        /// </summary>
        [ModuleInitializer]
        internal static void AnswerForPresentationCore()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var name = new AssemblyName(e.Name);
                if (name.Name != "PresentationCore")
                    return null;
                if (presentationCore == null)
                {
                    var assembly = AssemblyBuilder.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
                    assembly.DefineDynamicModule(name.Name).DefineType("System.Windows.UIElement", TypeAttributes.Public).CreateType();
                    presentationCore = assembly;
                }
                return presentationCore;
            };
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "NinjaPlayer.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
