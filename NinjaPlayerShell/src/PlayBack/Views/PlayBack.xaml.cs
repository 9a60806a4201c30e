/*
 * Connects the playback view model to the day-time picker when the view is built. The model gets
 * the picker's IsTimeExist check, a refresh of recording blocks clears and redraws the picker, and
 * setting the current time moves the picker. Nothing is wired if the DataContext is not a
 * PlayBackViewModel at that point.
 */
using NinjaPlayerShell.PlayBack.ViewModels;
using Prism.Regions;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace NinjaPlayerShell.PlayBack.Views
{
    /// <summary>
    /// PlayBack.xaml 的交互逻辑
    /// </summary>
    [Export]
    [ViewSortHint("04")] //让回放页面始终在主页面的第四个标签下
    public partial class PlayBack : UserControl
    {
        public PlayBack()
        {
            InitializeComponent();
            var vmodel = this.DataContext as PlayBackViewModel;
            if (vmodel != null)
            {
                vmodel.IsTimeExists = this.dayTimePicker.IsTimeExist;
                vmodel.PlayBackTimeBlocksRefresh += (sender, blocks) =>
                {
                    this.dayTimePicker.ClearTimeBlock();
                    if (blocks == null)
                        return;
                    foreach (var item in blocks)
                    {
                        this.dayTimePicker.AddTimeBlock(item);
                    }
                };
                vmodel.SetCurrentTime= ts =>
                {
                    // Fractional seconds are dropped here.
                    this.dayTimePicker.CurrentTimeOfSecond =(int)ts.TotalSeconds;
                };
            }
        }
    }
}
