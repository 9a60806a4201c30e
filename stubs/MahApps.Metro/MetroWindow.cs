// Stand-in for MahApps.Metro (MahApps.Metro.Controls.MetroWindow): a plain Window.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>A window; the stand-in adds no styling.</summary>
    public class MetroWindow : Window
    {
    }
}
