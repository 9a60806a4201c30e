/*
 * Declares what the main window's host offers: showing windows modelessly or modally, setting and
 * clearing a wait state, and running an action through Invoke.
 */
using System;
using System.Windows;

namespace NinjaPlayer.Contracts.Shell
{
    /// <summary>
    /// 壳服务
    /// </summary>
    public interface IShellService
    {
        void Show(Window window);

        void ShowDialog(Window window);

        void SetUIWait();

        void SetUIUnWait();

        void Invoke(Action act);
    }

    /// <summary>
    /// 主窗口
    /// </summary>
    public interface IShellWindow
    {
    }
}
