using NinjaPlayer.Contracts.Client.Events;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.PlayBack;
using NinjaPlayer.Contracts.PlayBack.Events;
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayer.Contracts.RealPlay.Events;
using NinjaPlayer.DHNetSDK;
using System;
using System.Linq;
using Xunit;

namespace NinjaPlayer.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Program.Current is one instance for the whole process, so the login state one test
        /// leaves behind is seen by the next; test parallelization is off for this assembly.
        /// </summary>
        readonly Program program = Program.Current;

        [Fact]
        public void Login_WithTheRecordersAccount_SetsTheClientAndPublishesItsGuid()
        {
            string guid = null;
            // The handler keeps the string that LoginEvent carries, so the assertion can check
            // that it is the recorder client's GUID.
            PubEventHelper.Subscribe<LoginEvent, string>(p => guid = p);

            program.LogIn();

            Assert.Same(program.Client, program.ClientService.CurrentClient);
            Assert.Equal(Constants.DH_GUID, guid);
        }

        [Fact]
        public void Login_LoadsTheLiveViewAndPlayBackProvidersWithTheRecordersChannels()
        {
            (IRealPlayClientService, RealPlayInfo) live = default;
            (IPlayBackClientService, PlayBackInfo) playBack = default;
            // Each loaded event carries the provider and the info it was loaded with; a tuple
            // stays default if its event is never published.
            PubEventHelper.GetEvent<RealPlayLoadedEvent>().Subscribe(p => live = p);
            PubEventHelper.GetEvent<PlayBackProviderLoadedEvent>().Subscribe(p => playBack = p);

            program.LogIn();

            Assert.Same(program.RealPlayer, live.Item1);
            Assert.Equal(DHRecorderSettings.ChannelCount, live.Item2.ChannelCount);
            Assert.Same(program.PlayBacker, playBack.Item1);
            Assert.Equal(DHRecorderSettings.ChannelCount, playBack.Item2.ChannelCount);
            Assert.Equal(new object[] { EM_RECORD_TYPE.ALL, EM_RECORD_TYPE.ALARM, EM_RECORD_TYPE.MOTION }, playBack.Item2.RecordTypes.Select(p => p.Info));
            Assert.Equal(new object[] { 1, 2 }, playBack.Item2.StreamTypes.Select(p => p.Info));
        }

        [Fact]
        public void Login_WithAWrongPassword_ShowsTheDevicesRefusalNamingTheDriver()
        {
            // Logging in and then out leaves no current client, whatever earlier tests did, so the
            // Login below starts from a logged-out state.
            program.LogIn();
            program.ClientService.Logout();
            program.FillLogin();
            program.LoginViewModel.PassWordFunc = () => "wrong";
            // Clearing here means the single message asserted below can only come from this Login.
            program.Messages.Clear();

            program.LoginViewModel.Login();

            Assert.Null(program.ClientService.CurrentClient);
            // FindResourceString returns its key unchanged, so the refusal text ends with the
            // literal key of the driver label.
            Assert.EndsWith("(Label_DH)", Assert.Single(program.Messages));
        }

        /// <summary>
        /// Each row breaks one field: a single space counts as an empty address, and 70000 is above
        /// the largest TCP port, 65535.
        /// </summary>
        [Theory]
        [InlineData(" ", "37777", "admin", "IPNotNullable")]
        [InlineData("127.0.0.1", "", "admin", "PortNotNullable")]
        [InlineData("127.0.0.1", "70000", "admin", "NotAvailablePort")]
        [InlineData("127.0.0.1", "37777", "", "UserNameNotNullable")]
        public void Login_WithAnEmptyFieldOrABadPort_ShowsWhyAndDoesNotLogIn(string ipAddress, string port, string userName, string message)
        {
            program.LogIn();
            program.ClientService.Logout();
            program.FillLogin();
            program.LoginViewModel.IPAddress = ipAddress;
            program.LoginViewModel.Port = port;
            program.LoginViewModel.UserName = userName;
            program.Messages.Clear();

            program.LoginViewModel.Login();

            Assert.Null(program.ClientService.CurrentClient);
            Assert.Equal(message, Assert.Single(program.Messages));
        }

        [Fact]
        public void Logout_ClearsTheClientAndUnloadsTheProviders_AndFailsWithNobodyLoggedIn()
        {
            program.EnsureLoggedIn();
            int logouts = 0, liveUnloads = 0, playBackUnloads = 0;
            PubEventHelper.Subscribe<LogoutEvent>(() => logouts++);
            PubEventHelper.Subscribe<RealPlayUnLoadedEvent>(() => liveUnloads++);
            PubEventHelper.Subscribe<PlayBackProviderUnLoadedEvent>(() => playBackUnloads++);

            Assert.True(program.ClientService.Logout());

            Assert.Null(program.ClientService.CurrentClient);
            Assert.Null(program.Client.Setting);
            Assert.Equal((1, 1, 1), (logouts, liveUnloads, playBackUnloads));
            // Once nobody is logged in, a second Logout throws instead of returning false.
            Assert.Throws<InvalidOperationException>(() => program.ClientService.Logout());
        }
    }
}
