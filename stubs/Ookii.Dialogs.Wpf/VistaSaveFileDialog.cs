// Stand-in for Ookii.Dialogs.Wpf (VistaSaveFileDialog): wraps the standard WPF save-file dialog.
using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>Asks the user for a file name to save to.</summary>
    public class VistaSaveFileDialog
    {
        /// <summary>The proposed file name; after a confirmed dialog, the chosen one.</summary>
        public string FileName { get; set; }

        /// <summary>The file type filter, e.g. "Video|*.dav".</summary>
        public string Filter { get; set; }

        /// <summary>Shows the dialog; true when the user confirmed a file name.</summary>
        public bool? ShowDialog()
        {
            var dialog = new SaveFileDialog
            {
                FileName = FileName,
                Filter = Filter,
            };
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                FileName = dialog.FileName;
            }

            return result;
        }
    }
}
