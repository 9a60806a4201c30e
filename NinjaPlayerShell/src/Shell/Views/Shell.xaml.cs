/*
 * Main MetroWindow, exported as IShellWindow; its constructor registers the window as
 * ShellService.Shell, so that service's windows, cursor changes and Invoke target it.
 */
using System.ComponentModel.Composition;

namespace NinjaPlayerShell.Shell.Views
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    [Export(typeof(NinjaPlayer.Contracts.Shell.IShellWindow))]
    public partial class Shell : MahApps.Metro.Controls.MetroWindow, NinjaPlayer.Contracts.Shell.IShellWindow
    {
        [ImportingConstructor]
        public Shell(ShellService shellService)
        {
            InitializeComponent();
            shellService.Shell = this;
        }
    }
}
