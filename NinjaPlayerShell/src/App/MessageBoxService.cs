/*
 * Exported message-box service: Show displays plain messages through CDFCMessageBox, while
 * ShowError goes through RemainingMessageBox.Tell instead.
 */
namespace NinjaPlayerShell.App
{
    using NinjaPlayer.Contracts.App;
    using System.ComponentModel.Composition;
    using CDFCMessageBoxes.MessageBoxes;

    [Export(typeof(IMessageBoxService))]
    public class MessageBoxService : IMessageBoxService
    {
        public void Show(string error)
        {
            CDFCMessageBox.Show(error);
        }

        public void ShowError(string error)
        {
            RemainingMessageBox.Tell(error);
        }
    }
}
