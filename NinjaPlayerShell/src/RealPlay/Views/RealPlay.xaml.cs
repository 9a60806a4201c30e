using NinjaPlayerShell.RealPlay.ViewModels;
using Prism.Regions;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace NinjaPlayerShell.RealPlay.Views
{
    /// <summary>
    /// 实时监控页面，always the first tab of the main navigation area.
    /// </summary>
    [Export]
    [ViewSortHint("01")]
    public partial class RealPlay : UserControl
    {
        public RealPlay()
        {
            InitializeComponent();
            // The play region exists once the view is loaded; then the screens are shown in it.
            RoutedEventHandler loaded = null;
            loaded = (sender, e) =>
            {
                Loaded -= loaded;
                (DataContext as RealPlayViewModel)?.ContentRenderedCommand.Execute();
            };
            Loaded += loaded;
        }
    }
}
