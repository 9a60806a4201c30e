/*
 * Gives the rest of the application access to the main window: owned windows and dialogs, the wait
 * cursor, and dispatching onto its UI thread. Shell is set by the Shell window's constructor;
 * until then, cursor and Invoke calls do nothing and shown windows get no owner.
 */
using NinjaPlayer.Contracts.Shell;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace NinjaPlayerShell.Shell
{
    /// <summary>
    /// Exported both as itself, for the Shell window to import, and as IShellService; with MEF's
    /// default sharing, both resolve to one instance.
    /// </summary>
    [Export]
    [Export(typeof(IShellService))]
    public class ShellService : IShellService
    {
        internal Window Shell { get; set; }

        /// <summary>
        /// 显示window
        /// </summary>
        /// <param name="window"></param>
        public void Show(Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }
            try
            {
                window.Owner = Shell;
                window.Show();
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message);
                // A bare throw passes the original exception and stack on to the caller after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="window"></param>
        public void ShowDialog(Window window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }
            try
            {
                window.Owner = Shell;
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                EventLogger.Logger.WriteCallerLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// 设置UI的“执行中”状态
        /// </summary>
        public void SetUIWait()
        {
            if (Shell == null)
            {
                return;
            }
            Shell.Cursor = System.Windows.Input.Cursors.Wait;
        }
        /// <summary>
        /// 设置UI的“非执行中”状态
        /// </summary>
        public void SetUIUnWait()
        {
            if (Shell == null)
            {
                return;
            }
            // Null clears the local cursor, so the window falls back to its inherited one.
            Shell.Cursor = null;
        }

        public void Invoke(Action act)
        {
            if (act == null)
            {
                return;
            }
            if (Shell == null)
            {
                return;
            }
            // Dispatcher.Invoke blocks until act has run on the window's UI thread.
            Shell.Dispatcher.Invoke(act);
        }
    }
}
