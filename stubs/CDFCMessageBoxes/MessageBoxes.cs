// Stand-in for CDFCMessageBoxes (CDFCMessageBox, RemainingMessageBox): simple message boxes.
using System.Windows;

namespace CDFCMessageBoxes.MessageBoxes
{
    /// <summary>Shows an ordinary message.</summary>
    public static class CDFCMessageBox
    {
        /// <summary>Shows <paramref name="message"/>.</summary>
        public static void Show(string message)
        {
            MessageBox.Show(message);
        }
    }

    /// <summary>Tells the user about an error.</summary>
    public static class RemainingMessageBox
    {
        /// <summary>Shows <paramref name="message"/> with the error icon.</summary>
        public static void Tell(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
