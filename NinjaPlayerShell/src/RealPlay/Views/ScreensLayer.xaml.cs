/*
 * Code-behind for the screen grid view, exported to MEF under the contract name "ScreensView", the
 * same name ScreensLayerViewModel reports as its ViewName.
 */
using NinjaPlayer.Contracts.RealPlay;
using NinjaPlayerShell.RealPlay.Models;
using NinjaPlayerShell.RealPlay.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace NinjaPlayerShell.RealPlay.Views
{
    /// <summary>
    /// Interaction logic for ScreensLayer.xaml
    /// </summary>
    [Export("ScreensView")]
    public partial class ScreensLayer
    {

        public ScreensLayer()
        {

            InitializeComponent();
            // The two-argument AddHandler receives bubbling MouseDoubleClick events from any child
            // that are not already marked handled and sends them to ListBox_MouseDoubleClick.
            AddHandler(MouseDoubleClickEvent, new MouseButtonEventHandler(ListBox_MouseDoubleClick));
        }


        private void ListBox_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        private void UserControl_Click(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

    }
}
