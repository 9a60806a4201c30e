/*
 * Drives the login dialog: it lists the exported clients behind a leading auto-match entry,
 * validates the typed address, port, user name and password, and logs in through the client
 * service. With the auto-match entry selected it tries each client in turn until one succeeds;
 * otherwise it tries only the chosen client. Login and logout outcomes arrive as published events,
 * and their handlers refresh both commands' enabled state and ask the view to close. MEF must
 * finish imports before the list and subscriptions exist, and the view must set PassWordFunc
 * before a login can pass validation.
 */
using CDFC.Util;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Client;
using NinjaPlayer.Contracts.Client.Events;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.Helpers;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace NinjaPlayerShell.Client.ViewModels
{
    [Export]
    public class LoginViewModel : BindableBase, IPartImportsSatisfiedNotification, INeedPassword
    {
        private IClientService _clientService;

        [ImportingConstructor]
        public LoginViewModel(IClientService clientService)
        {
            _clientService = clientService ?? throw new ArgumentNullException(nameof(clientService));
        }

        /// <summary>
        /// MEF calls this once composition is done, so the list is filled and the events are wired
        /// only after the constructor has the client service.
        /// </summary>
        public void OnImportsSatisfied()
        {
            InitializeClients();
            InitializeEvents();
        }

        private void InitializeClients()
        {
            // Clearing first lets a repeat call rebuild the list without duplicating the
            // auto-match entry.
            Clients.Clear();
            Clients.Add(EmptyClient.StaticInstance);
            Clients.AddRange(_clientService.AnyClients);
            // Auto-match is the default, so Login tries every client unless the user picks one.
            SelectedClient = EmptyClient.StaticInstance;
        }

        private void InitializeEvents()
        {
            // A successful login re-evaluates both commands and raises CloseRequest, which the
            // Login view answers by hiding itself.
            PubEventHelper.Subscribe<LoginEvent, string>(guid => {
                CheckLoginState();
                CloseRequest.Raise(new Notification());

            });
            PubEventHelper.Subscribe<LogoutEvent>(() => CheckLoginState());
        }

        #region Properties
        public InteractionRequest<Notification> CloseRequest { get; private set; } = new InteractionRequest<Notification>();

        public IClient SelectedClient
        {
            get => _selectedClient;
            set => SetProperty(ref _selectedClient, value);
        }

        private DelegateCommand _loginCommand;
        /// <summary>
        /// Login is enabled only while the client service has no current client; CheckLoginState
        /// makes the button query this again.
        /// </summary>
        public DelegateCommand LoginCommand =>
            _loginCommand ?? (_loginCommand = new DelegateCommand(
                execute: () => Login(),
                canExecute: () => ServiceProvider.Current.GetInstance<IClientService>()?.CurrentClient == null));

        public void Login()
        {
            // Checks run in this order and stop at the first failure, each showing its field's
            // localized message.
            if (string.IsNullOrWhiteSpace(IPAddress))
            {
                GenericServiceStaticInstance<IMessageBoxService>.Current.Show(ResourceLocator.FindResourceString("IPNotNullable"));
                return;
            }
            if (string.IsNullOrWhiteSpace(Port))
            {
                GenericServiceStaticInstance<IMessageBoxService>.Current.Show(ResourceLocator.FindResourceString("PortNotNullable"));
                return;
            }
            ushort port;
            // TryParse rejects anything outside 0 to 65535, so "70000" or "abc" shows
            // NotAvailablePort.
            if (ushort.TryParse(Port, out port) == false)
            {
                GenericServiceStaticInstance<IMessageBoxService>.Current.Show(ResourceLocator.FindResourceString("NotAvailablePort"));
                return;
            }
            if(string.IsNullOrWhiteSpace(UserName))
            {
                GenericServiceStaticInstance<IMessageBoxService>.Current.Show(ResourceLocator.FindResourceString("UserNameNotNullable"));
                return;
            }
            // An unset PassWordFunc yields null here, which counts as an empty password.
            if (string.IsNullOrWhiteSpace(PassWordFunc?.Invoke()))
            {
                GenericServiceStaticInstance<IMessageBoxService>.Current.Show(ResourceLocator.FindResourceString("PasswordNotNullable"));
                return;
            }

            LoginSetting loginSetting = new LoginSetting()
            {
                IPAddress = IPAddress,
                Port = port,
                UserName = UserName,
                PassWord = PassWordFunc?.Invoke(),
            };
            bool succeed = false;
            // Exceptions from one client are logged and shown with its label, leaving succeed
            // false so the auto-match loop moves on to the next client.
            void tryLogin(IClient client)
            {
                try
                {
                    succeed = _clientService.Login(client, loginSetting);
                }
                catch (Exception e)
                {
                    EventLogger.Logger.WriteCallerLine($"{e.Message}({client.Label})");
                    GenericServiceStaticInstance<IMessageBoxService>.Current.Show($"{e.Message}({client.Label})");
                }
            }
            if (SelectedClient == EmptyClient.StaticInstance)
            {
                // An empty client list ends here with NoValidClients; in the loop below, a false
                // result without an exception just moves on.
                if (_clientService.AnyClients?.Count() == 0)
                {
                    GenericServiceStaticInstance<IMessageBoxService>.Current.Show(ResourceLocator.FindResourceString("NoValidClients"));
                    return;
                }
                foreach (var p in _clientService.AnyClients)
                {
                    tryLogin(p);
                    // Stops at the first client that logs in, so later clients are not tried.
                    if (succeed)
                        return;
                }
            }
            else
                tryLogin(SelectedClient);


        }

        private DelegateCommand _logoutCommand ;
        /// <summary>
        /// Logout is enabled only while a client is logged in; failures are logged and shown
        /// through ShowError instead of leaving the command.
        /// </summary>
        public DelegateCommand LogoutCommand =>
            _logoutCommand ?? (_logoutCommand = new DelegateCommand(
                execute: () =>
                {
                    try
                    {
                        _clientService.Logout();
                    }catch(Exception e)
                    {
                        EventLogger.Logger.WriteCallerLine(e.Message);
                        GenericServiceStaticInstance<IMessageBoxService>.Current.ShowError(e.Message);
                    }
                },
                canExecute: () => ServiceProvider.Current.GetInstance<IClientService>()?.CurrentClient != null));

        /// <summary>
        /// Both commands read the client service's state, so each must be told to query it again
        /// after a login or logout.
        /// </summary>
        private void CheckLoginState()
        {
            LoginCommand.RaiseCanExecuteChanged();
            LogoutCommand.RaiseCanExecuteChanged();
        }

        public ObservableCollection<IClient> Clients { get; set; } = new ObservableCollection<IClient>();

        private const string DefaultIPAddress = "192.168.2.110";
        private string _ipAddress = DefaultIPAddress;
        public string IPAddress
        {
            get => _ipAddress;
            set => SetProperty(ref _ipAddress,value);
        }
        private string _userName = "admin";
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }
        private string _port = "37777";
        public string Port
        {
            get => _port;
            set => SetProperty(ref _port, value);
        }
        private IClient _selectedClient;
        public Func<string> PassWordFunc { get; set; }
        #endregion
    }

    /// <summary>
    /// Placeholder list entry meaning auto-match; Login routes around it, and its own Login and
    /// Logout throw NotSupportedException.
    /// </summary>
    sealed class EmptyClient : GenericStaticInstance<EmptyClient>, IClient
    {
        public string GUID => nameof(EmptyClient);
        public string Label => ResourceLocator.FindResourceString("AutoMatch");

        public int ChannelCount => 0;

        public LoginSetting Setting => null;

        public bool Login(LoginSetting setting)
        {
            throw new NotSupportedException();
        }

        public bool Logout()
        {
            throw new NotSupportedException();
        }
    }
}
