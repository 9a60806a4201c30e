using System;
using System.Windows.Forms.Integration;

namespace NinjaPlayer.Views
{
    /// <summary>
    /// 原生播放视图：the device draws video into the window of the WinForms child.
    /// </summary>
    public class NativePlayerView : WindowsFormsHost
    {
        readonly System.Windows.Forms.Panel _panel = new System.Windows.Forms.Panel { BackColor = System.Drawing.Color.Black };

        public NativePlayerView()
        {
            Child = _panel;
        }

        /// <summary>
        /// 播放句柄
        /// </summary>
        public IntPtr PlayHandle => _panel.Handle;

        public void Refresh()
        {
            _panel.Refresh();
        }
    }
}
