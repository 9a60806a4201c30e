/*
 * Toolbar control exported under the "LoginButtonView" contract name: its login click resolves the
 * Login window from the service provider and shows it as a dialog through the shell service, while
 * its logout click asks the client service to log out.
 */
using System.Windows;
using System.Windows.Controls;

namespace NinjaPlayerShell.Client.Views
{
    using NinjaPlayer.Contracts.App;
    using NinjaPlayer.Contracts.Client;
    using NinjaPlayer.Contracts.Common;
    using NinjaPlayer.Contracts.Shell;
    using System.ComponentModel.Composition;

    [Export("LoginButtonView")]
    public partial class LoginButton : UserControl
    {
        private IClientService _clientService;
        private IShellService _shellService;

        [ImportingConstructor]
        public LoginButton(IShellService shellService, IClientService clientService)
        {
            InitializeComponent();
            _shellService = shellService;
            _clientService = clientService;
        }

        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            var login = ServiceProvider.Current.GetInstance<Login>();
            // If the window can't be resolved, the failure is logged and shown instead of passing
            // null to ShowDialog.
            if(login == null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(login)} can't be null.");
                GenericServiceStaticInstance<IMessageBoxService>.Current?.ShowError($"{nameof(login)} can't be null.");
                return;
            }
            _shellService.ShowDialog(login);
        }

        private void LogoutButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _clientService.Logout();
            }catch
            {

            }
        }
    }
}
