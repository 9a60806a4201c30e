using NinjaPlayer.Contracts.App;
using NinjaPlayer.Contracts.Helpers;
using NinjaPlayerShell.PlayBack.Views;
using Prism.Commands;
using Prism.Mef.Modularity;
using Prism.Modularity;


namespace NinjaPlayerShell.PlayBack
{
    /// <summary>
    /// 回放模块
    /// </summary>
    [ModuleExport(typeof(PlayBackModule))]
    public class PlayBackModule : IModule
    {
        /// <summary>
        ///  Notifies the module that it has be initialized.
        /// </summary>
        public void Initialize()
        {
            // The playback view is added to the "MainNavArea" region when the module is
            // initialized.
            RegionHelper.RegisterViewWithRegion("MainNavArea", typeof(NinjaPlayerShell.PlayBack.Views.PlayBack));
        }
    }
}
