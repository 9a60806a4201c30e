/*
 * Prism module that, once initialized, registers the RealPlay view with the MainNavArea region and
 * then asks that region to navigate to "/RealPlay", which shows it there.
 */
using NinjaPlayerShell.RealPlay.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Mef.Modularity;
using System.Windows.Controls;
using NinjaPlayer.Contracts.Helpers;

namespace NinjaPlayerShell.RealPlay
{
    [ModuleExport(typeof(RealPlayModule))]
    public class RealPlayModule : IModule
    {
        public RealPlayModule()
        {

        }

        public void Initialize()
        {
            RegionHelper.RegisterViewWithRegion("MainNavArea", typeof(Views.RealPlay));
            RegionHelper.RequestNavigate("MainNavArea", "/RealPlay");

        }

    }
}
