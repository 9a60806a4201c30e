using CommonServiceLocator;
using NinjaPlayer.Clients;
using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Common;
using NinjaPlayer.Contracts.Shell;
using NinjaPlayerShell.Client;
using Prism.Modularity;
using Prism.Regions;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;

namespace NinjaPlayerShell.App
{
    /// <summary>
    /// 程序入口：composes the parts, shows the shell, then initializes the modules.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var catalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(App).Assembly),
                new AssemblyCatalog(typeof(DHClient).Assembly),
                new AssemblyCatalog(typeof(RegionManager).Assembly));
            var locator = new MefServiceLocator(new CompositionContainer(catalog));
            ServiceLocator.SetLocatorProvider(() => locator);

            GenericServiceStaticInstance<IMessageBoxService>.Current = locator.GetInstance<IMessageBoxService>();
            GenericServiceStaticInstance<IResourceLocator>.Current = locator.GetInstance<IResourceLocator>();

            MainWindow = (Window)locator.GetInstance<IShellWindow>();
            MainWindow.Show();

            // ClientModule goes last: its login dialog blocks, and the live view and playback
            // services must already listen for LoginEvent.
            foreach (var module in locator.GetAllInstances<IModule>().OrderBy(p => p is ClientModule))
            {
                module.Initialize();
            }
        }
    }
}
