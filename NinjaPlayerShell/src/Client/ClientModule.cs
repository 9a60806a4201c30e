/*
 * Prism module that, on initialization, puts the login button into the MainToolArea region and
 * then opens the Login view as a dialog through the shell service.
 */
using EventLogger;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.Shell;
using NinjaPlayerShell.Client.Views;
using Prism.Mef.Modularity;
using Prism.Modularity;

namespace NinjaPlayerShell.Client
{
    [ModuleExport(typeof(ClientModule))]
    public class ClientModule : IModule
    {
        public void Initialize()
        {
            RegionHelper.RequestNavigate("MainToolArea", "LoginButtonView");
            // If no Login instance is available, the failure is logged and shown, and no dialog is
            // opened.
            var login = ServiceProvider.Current.GetInstance<Login>();
            if (login == null)
            {
                Logger.WriteCallerLine($"{nameof(login)} can't be null.",nameof(Initialize));
                GenericServiceStaticInstance<IMessageBoxService>.Current?.ShowError($"{nameof(login)} can't be null.");
                return;
            }

            ServiceProvider.Current.GetInstance<IShellService>()?.ShowDialog(login);
        }
    }
}
