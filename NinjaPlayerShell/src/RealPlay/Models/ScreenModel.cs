using NinjaPlayer.Contracts.RealPlay;
using Prism.Mvvm;
using System.Windows;

namespace NinjaPlayerShell.RealPlay.Models
{
    /// <summary>
    /// 播放控件模型
    /// </summary>
    public class ScreenModel : BindableBase
    {
        /// <summary>
        /// 播放控件
        /// </summary>
        private UIElement _view;

        /// <summary>
        /// 播放控件
        /// </summary>
        public UIElement View
        {
            // SetProperty raises change notification only for View. The process and channel below
            // do not notify.
            get { return _view; }
            set { SetProperty(ref _view, value); }
        }


        /// <summary>
        /// 实时预览的句柄与通道
        /// </summary>
        public RealPlayProcess RealPlayProcess { get; set; }

        /// <summary>
        /// 实时预览的通道
        /// </summary>
        public RealPlayChannelModel Channel { get; set; }
    }
}
