using NinjaPlayer.Contracts.Helpers;
using NinjaPlayer.Contracts.PlayBack;
using NinjaPlayerShell.PlayBack.Events;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NinjaPlayerShell.PlayBack.Views
{
    /// <summary>
    /// DayTimePick.xaml 的交互逻辑
    /// </summary>
    public partial class DayTimePick : UserControl
    {
        private Thumb thumb1;
        private Thumb thumb2;
        private Border trackBackground1;
        private Border trackBackground2;
        /// <summary>
        /// Canvas left of the selection range, read once on load and added to every block so blocks
        /// line up with the track.
        /// </summary>
        double timeBlockZeroOffset = 0;//时间块0的显示左边位置（闹钟当前显示的时间为0）

        private Rectangle selectionBlock1;
        private Rectangle selectionBlock2;

        private Canvas timeBlockParentCanvas1;
        private Canvas timeBlockParentCanvas2;
        /// <summary>
        /// One list of clipped rectangles per hour of the day, built lazily; a null entry means
        /// that hour has no recording.
        /// </summary>
        List<Rectangle>[] recInSliderSeconds = new List<Rectangle>[24];
        List<Rectangle> recInSlider2 = new List<Rectangle>();

        List<TimeBlockArg> timeBlockList = new List<TimeBlockArg>();

        public DayTimePick()
        {
            InitializeComponent();
        }

        private int currentTimeOfSecond = 0;
        public int CurrentTimeOfSecond
        {
            get { return currentTimeOfSecond; }
            set
            {
                // A thumb at the far right or a click past the track's end gives a full day or
                // more, which is held at the day's last second so the hour stays below 24.
                value = Math.Min(value, 24 * 3600 - 1);
                if (value == currentTimeOfSecond)
                    return;

                currentTimeOfSecond = value;
                // A slider under drag is left alone so the drag is not fought by its own update.
                if (!thumb1.IsDragging)
                    sliderForMinutes.Value = value % 3600;

                if (!thumb2.IsDragging)
                    sliderForHours.Value = value / 60;

                // Moving into another hour swaps the minute bar's blocks for that hour's list.
                CurrentTimeOfHour = value / 3600;
            }
        }

        int currentTimeOfHour = 0;
        public int CurrentTimeOfHour
        {
            get { return currentTimeOfHour; }
            private set
            {
                if (value == currentTimeOfHour)
                    return;

                currentTimeOfHour = value;
                // Only the current hour's rectangles are ever on this canvas.
                timeBlockParentCanvas1.Children.Clear();
                if (recInSliderSeconds[currentTimeOfHour] != null)
                    foreach (var b in recInSliderSeconds[currentTimeOfHour])
                    {
                        timeBlockParentCanvas1.Children.Add(b);
                    }
            }
        }

        /// <summary>
        ///  添加需要录像的块，不检查块必须按时间先后排序
        /// </summary>
        /// <param name="block"></param>
        /// <returns></returns>
        public int AddTimeBlock(TimeBlockArg block)
        {
            // Every hour is tried; hours the block does not touch return early without adding
            // anything.
            for (int i = 0; i < 24; i++)
            {
                sliderForMinutes_AddBlock(block.StartSecond, block.EndSecond, this.FindResource("RecBack3") as Brush, i);
            }

            slider2_AddBlock(block.StartSecond, block.EndSecond, this.FindResource("RecBack") as Brush);

            timeBlockList.Add(block);
            return 0;
        }

        /// <summary>
        /// 清除所有需录像块
        /// </summary>
        public void ClearTimeBlock()
        {
            foreach (var item in recInSliderSeconds)
            {
                item?.Clear();
            }
            recInSlider2.Clear();
            timeBlockParentCanvas1.Children.Clear();
            timeBlockParentCanvas2.Children.Clear();
            timeBlockList.Clear();
        }

        /// <summary>
        /// 计划是否含有该时间点
        /// </summary>
        /// <returns></returns>
        public bool IsTimeExist(TimeSpan ts)
        {
            // Days and fractions of a second are dropped, so only the time of day is checked.
            var nStartSecondOfOneDay = ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;
            bool isExist = false;

            // Both ends are inclusive: a block 100 to 200 holds second 200 but not 201.
            if (timeBlockList.Find(x => x.StartSecond <= nStartSecondOfOneDay && !(x.EndSecond < nStartSecondOfOneDay)) != null)
                isExist = true;

            return isExist;
        }

        /// <summary>
        /// 初始化slider
        /// </summary>
        void InitSlider1()
        {
            var ticksGrid = sliderForMinutes.Template.FindName("TopTickNumGrid", sliderForMinutes) as UniformGrid;
            // Twelve labels of five minutes each; the first comes from the template and the rest
            // copy its style.
            ticksGrid.Columns = 12;
            var elementForCopy = ticksGrid.Children[0] as TextBlock;
            for (int i = 1; i < ticksGrid.Columns; ++i)
            {
                var textBlock = new TextBlock();
                textBlock.Style = elementForCopy.Style;
                textBlock.Text = (i * 5).ToString();
                ticksGrid.Children.Add(textBlock);
            }
            thumb1 = sliderForMinutes.Template.FindName("Thumb", sliderForMinutes) as Thumb;
            trackBackground1 = sliderForMinutes.Template.FindName("TrackBackground", sliderForMinutes) as Border;
            selectionBlock1 = sliderForMinutes.Template.FindName("PART_SelectionRange", sliderForMinutes) as Rectangle;

            // Time blocks are drawn as siblings of the selection range so they share its
            // coordinate space.
            timeBlockParentCanvas1 = selectionBlock1.Parent as Canvas;


            sliderForMinutes.MouseLeftButtonUp += slider1_MouseLeftButtonUp;
            thumb1.DragDelta += (a, b) =>
            {
                // Keeps the hour and replaces only the seconds within it, e.g. 7265 with a value
                // of 30 gives 7230.
                CurrentTimeOfSecond = CurrentTimeOfSecond / 3600 * 3600 + (int)sliderForMinutes.Value;
            };

            thumb1.DragCompleted += (a, b) =>
            {
                CurrentTimeOfSecond = CurrentTimeOfSecond / 3600 * 3600 + (int)sliderForMinutes.Value;
                // Publishing happens only when the drag ends, not on every delta.
                PubEventHelper.Publish<TimeClickEvent, TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            };
        }

        void InitSlider2()
        {
            var ticksGrid = sliderForMinutes.Template.FindName("BottomTickNumGrid", sliderForHours) as UniformGrid;
            // One label per hour, 1 to 23 added after the template's first.
            ticksGrid.Columns = 24;
            var elementForCopy = ticksGrid.Children[0] as TextBlock;
            for (int i = 1; i < ticksGrid.Columns; ++i)
            {
                var textBlock = new TextBlock();
                textBlock.Style = elementForCopy.Style;
                textBlock.Text = (i).ToString();
                ticksGrid.Children.Add(textBlock);
            }
            thumb2 = sliderForHours.Template.FindName("Thumb", sliderForHours) as Thumb;
            trackBackground2 = sliderForHours.Template.FindName("TrackBackground", sliderForHours) as Border;
            selectionBlock2 = sliderForHours.Template.FindName("PART_SelectionRange", sliderForHours) as Rectangle;

            timeBlockParentCanvas2 = selectionBlock2.Parent as Canvas;

            sliderForHours.MouseLeftButtonUp += slider2_MouseLeftButtonUp;
            thumb2.DragDelta += (a, b) =>
            {
                // The hour bar value is in minutes, so it is scaled back to seconds.
                CurrentTimeOfSecond = (int)(sliderForHours.Value * 60);
            };

            thumb2.DragCompleted += (a, b) =>
            {
                CurrentTimeOfSecond = (int)(sliderForHours.Value * 60);
                PubEventHelper.Publish<TimeClickEvent, TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            };
        }

        private void slider1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var mouseLoc1 = e.GetPosition(sender as IInputElement);
            // Click position as a share of the track width, mapped into the current hour.
            CurrentTimeOfSecond = CurrentTimeOfSecond / 3600 * 3600 + (int)(mouseLoc1.X / trackBackground1.ActualWidth * sliderForMinutes.Maximum);

            //这里要解决一个同步问题,不能明白，如果不异步的话，无法找到有录像的时间块
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                PubEventHelper.Publish<TimeClickEvent, TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void slider2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var mouseLoc1 = e.GetPosition(sender as IInputElement);
            // Click position mapped onto the whole day in seconds.
            CurrentTimeOfSecond = (int)(mouseLoc1.X / trackBackground2.ActualWidth * sliderForHours.Maximum * 60);

            //这里要解决一个同步问题,不能明白，如果不异步的话，无法找到有录像的时间块
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                PubEventHelper.Publish<TimeClickEvent,TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// sliderForMinutes加块
        /// </summary>
        /// <param name="nStartSecondOfOneDay"></param>
        /// <param name="nEndSecondOfOneDay"></param>
        private void sliderForMinutes_AddBlock(int nStartSecondOfOneDay, int nEndSecondOfOneDay, Brush brush, int nSlider1Index)
        {
            // Skip blocks that do not overlap this hour at all.
            if (nStartSecondOfOneDay >= (nSlider1Index + 1) * 3600 || nEndSecondOfOneDay < nSlider1Index * 3600)
            {
                return;
            }

            nStartSecondOfOneDay = nStartSecondOfOneDay < nSlider1Index * 3600 ? nSlider1Index * 3600 : nStartSecondOfOneDay;
            // Clip the block to this hour, e.g. 3000 to 4000 in hour 0 becomes 3000 to 3599.
            nEndSecondOfOneDay = nEndSecondOfOneDay >= (nSlider1Index + 1) * 3600 ? (nSlider1Index + 1) * 3600 - 1 : nEndSecondOfOneDay;

            Rectangle rec = new Rectangle();
            rec.SnapsToDevicePixels = false;
            rec.Fill = brush;
            rec.Height = selectionBlock1.Height;
            // Widths depend on ActualWidth, so blocks added before layout would have zero size.
            rec.Width = (nEndSecondOfOneDay - nStartSecondOfOneDay) / sliderForMinutes.Maximum * trackBackground1.ActualWidth;
            var leftOffset = ((nStartSecondOfOneDay - nSlider1Index * 3600) / sliderForMinutes.Maximum) * trackBackground1.ActualWidth + timeBlockZeroOffset;
            Canvas.SetLeft(rec, leftOffset);

            if (recInSliderSeconds[nSlider1Index] == null)
                recInSliderSeconds[nSlider1Index] = new List<Rectangle>();
            recInSliderSeconds[nSlider1Index].Add(rec);

            // Other hours are kept in the list until CurrentTimeOfHour moves to them.
            if (nSlider1Index == CurrentTimeOfHour)
                timeBlockParentCanvas1.Children.Add(rec);
        }

        private void slider2_AddBlock(int nStartSecondOfOneDay, int nEndSecondOfOneDay, Brush brush)
        {
            Rectangle rec = new Rectangle();
            rec.SnapsToDevicePixels = false;
            rec.Fill = brush;
            rec.Height = selectionBlock1.Height;
            // Integer division by 60 drops partial minutes before scaling.
            rec.Width = (nEndSecondOfOneDay - nStartSecondOfOneDay) / 60 / sliderForHours.Maximum * trackBackground2.ActualWidth;
            var leftOffset = ((nStartSecondOfOneDay) / 60 / sliderForHours.Maximum) * trackBackground2.ActualWidth + timeBlockZeroOffset;
            Canvas.SetLeft(rec, leftOffset);

            timeBlockParentCanvas2.Children.Add(rec);
        }

        private void sliderForMinutes_DragEnter(object sender, DragEventArgs e)
        {

        }

        bool _loaded = false;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the view is re-attached; setup and handler wiring must
            // run once only.
            if (!_loaded)
            {
                InitSlider1();
                InitSlider2();
                // Read after the sliders are set up, since selectionBlock1 comes from the
                // template.
                timeBlockZeroOffset = Canvas.GetLeft(selectionBlock1);
                _loaded = true;
            }
        }
    }
}
