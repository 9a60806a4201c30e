/*
 * Drives two template-based sliders that together pick one second of a day. The minutes slider
 * covers the seconds within the current hour, and the hours slider covers the whole day in
 * minutes. CurrentTimeOfSecond is the shared state: drags and clicks write it, and its setter
 * moves the other slider and, through CurrentTimeOfHour, chooses which hour's recording rectangles
 * the minutes track shows. Template parts are looked up in the Loaded handler, so the public
 * members need the control loaded first. Finished drags and clicks publish the chosen time as a
 * TimeClickEvent.
 */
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
        private Thumb thumbForMinutes;
        private Thumb thumbForHours;
        private Border trackBackgroundForMinutes;
        private Border trackBackgroundForHours;
        double timeBlockZeroOffset = 0;//时间块0的显示左边位置（闹钟当前显示的时间为0）

        private Rectangle selectionBlockForMinutes;
        private Rectangle selectionBlockForHours;

        private Canvas timeBlockParentCanvasForMinutes;
        private Canvas timeBlockParentCanvasForHours;
        /// <summary>
        /// One list of rectangles per hour of the day, indexed by hour. An entry stays null until a
        /// block touching that hour is added, and only the current hour's list is placed on the
        /// minutes canvas.
        /// </summary>
        List<Rectangle>[] recInSliderSeconds = new List<Rectangle>[24];
        List<Rectangle> recInSliderForHours = new List<Rectangle>();

        /// <summary>
        /// Every block passed to AddTimeBlock, kept so that IsTimeExist can search the schedule
        /// without looking at the drawn rectangles.
        /// </summary>
        List<TimeBlockArg> timeBlockList = new List<TimeBlockArg>();

        public DayTimePick()
        {
            InitializeComponent();
        }

        private int currentTimeOfSecond = 0;
        /// <summary>
        /// Second of the day shown by both sliders. For example, 7384 puts the minutes slider at
        /// 7384 % 3600 = 184, the hours slider at 7384 / 60 = 123, and the hour at 2. Setting it
        /// before Loaded fails because the thumbs are still null.
        /// </summary>
        public int CurrentTimeOfSecond
        {
            get { return currentTimeOfSecond; }
            set
            {
                // A thumb at the far right or a click past the track's end gives a full day or
                // more, which is held at the day's last second so the hour stays below 24.
                value = Math.Min(value, 24 * 3600 - 1);
                // Returning on an unchanged value stops the drag handlers, which set this on every
                // move, from rewriting the sliders.
                if (value == currentTimeOfSecond)
                    return;

                currentTimeOfSecond = value;
                // The slider whose thumb is being dragged already holds the value it produced, and
                // writing back the rounded second would pull against the thumb.
                if (!thumbForMinutes.IsDragging)
                    sliderForMinutes.Value = value % 3600;

                if (!thumbForHours.IsDragging)
                    sliderForHours.Value = value / 60;

                CurrentTimeOfHour = value / 3600;
            }
        }

        int currentTimeOfHour = 0;
        /// <summary>
        /// Hour of CurrentTimeOfSecond, set only through that setter. A change swaps the minutes
        /// canvas over to that hour's rectangles.
        /// </summary>
        public int CurrentTimeOfHour
        {
            get { return currentTimeOfHour; }
            private set
            {
                if (value == currentTimeOfHour)
                    return;

                currentTimeOfHour = value;
                timeBlockParentCanvasForMinutes.Children.Clear();
                if (recInSliderSeconds[currentTimeOfHour] != null)
                    foreach (var b in recInSliderSeconds[currentTimeOfHour])
                    {
                        timeBlockParentCanvasForMinutes.Children.Add(b);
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
            // Each of the 24 calls clips the block to one hour and skips hours it doesn't touch,
            // so a block from 00:50 to 02:10 gives rectangles in hours 0, 1 and 2. The return
            // value is always 0.
            for (int i = 0; i < 24; i++)
            {
                sliderForMinutes_AddBlock(block.StartSecond, block.EndSecond, this.FindResource("RecBack3") as Brush, i);
            }

            // The hours track gets one rectangle for the whole block, drawn with a different brush
            // resource.
            sliderForHours_AddBlock(block.StartSecond, block.EndSecond, this.FindResource("RecBack") as Brush);

            timeBlockList.Add(block);
            return 0;
        }

        /// <summary>
        /// 清除所有需录像块
        /// </summary>
        public void ClearTimeBlock()
        {
            // Lists are emptied rather than dropped, so hours already created stay non-null. The
            // canvases are cleared as well, because the current hour's rectangles are already
            // shown on them.
            foreach (var item in recInSliderSeconds)
            {
                item?.Clear();
            }
            recInSliderForHours.Clear();
            timeBlockParentCanvasForMinutes.Children.Clear();
            timeBlockParentCanvasForHours.Children.Clear();
            timeBlockList.Clear();
        }

        /// <summary>
        /// 计划是否含有该时间点
        /// </summary>
        /// <returns></returns>
        public bool IsTimeExist(TimeSpan ts)
        {
            // Days are ignored, so only the time of day is tested. The end is inclusive: a block
            // from 100 to 200 matches 200 seconds but not 201.
            var nStartSecondOfOneDay = ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds;

            return timeBlockList.Find(x => x.StartSecond <= nStartSecondOfOneDay && !(x.EndSecond < nStartSecondOfOneDay)) != null;
        }

        /// <summary>
        /// 初始化slider
        /// </summary>
        void InitSliderForMinutes()
        {
            // The template ships one tick label. The loop copies its style into 11 more labels,
            // numbered 5 to 55, one per five-minute column.
            var ticksGrid = sliderForMinutes.Template.FindName("TopTickNumGrid", sliderForMinutes) as UniformGrid;
            ticksGrid.Columns = 12;
            var elementForCopy = ticksGrid.Children[0] as TextBlock;
            for (int i = 1; i < ticksGrid.Columns; ++i)
            {
                var textBlock = new TextBlock();
                textBlock.Style = elementForCopy.Style;
                textBlock.Text = (i * 5).ToString();
                ticksGrid.Children.Add(textBlock);
            }
            thumbForMinutes = sliderForMinutes.Template.FindName("Thumb", sliderForMinutes) as Thumb;
            trackBackgroundForMinutes = sliderForMinutes.Template.FindName("TrackBackground", sliderForMinutes) as Border;
            selectionBlockForMinutes = sliderForMinutes.Template.FindName("PART_SelectionRange", sliderForMinutes) as Rectangle;

            // Recording rectangles go into the canvas that holds the selection range, so they
            // share its coordinates.
            timeBlockParentCanvasForMinutes = selectionBlockForMinutes.Parent as Canvas;


            sliderForMinutes.MouseLeftButtonUp += sliderForMinutes_MouseLeftButtonUp;
            // Keeps the current hour and replaces only the seconds within it with the slider
            // value, so a drag here never moves to another hour.
            thumbForMinutes.DragDelta += (a, b) =>
            {
                CurrentTimeOfSecond = CurrentTimeOfSecond / 3600 * 3600 + (int)sliderForMinutes.Value;
            };

            thumbForMinutes.DragCompleted += (a, b) =>
            {
                CurrentTimeOfSecond = CurrentTimeOfSecond / 3600 * 3600 + (int)sliderForMinutes.Value;
                // Only a finished drag publishes, so listeners are not sent every intermediate
                // position.
                PubEventHelper.Publish<TimeClickEvent, TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            };
        }

        void InitSliderForHours()
        {
            // Same setup as the minutes slider, but with 24 columns labelled by hour.
            var ticksGrid = sliderForMinutes.Template.FindName("BottomTickNumGrid", sliderForHours) as UniformGrid;
            ticksGrid.Columns = 24;
            var elementForCopy = ticksGrid.Children[0] as TextBlock;
            for (int i = 1; i < ticksGrid.Columns; ++i)
            {
                var textBlock = new TextBlock();
                textBlock.Style = elementForCopy.Style;
                textBlock.Text = i.ToString();
                ticksGrid.Children.Add(textBlock);
            }
            thumbForHours = sliderForHours.Template.FindName("Thumb", sliderForHours) as Thumb;
            trackBackgroundForHours = sliderForHours.Template.FindName("TrackBackground", sliderForHours) as Border;
            selectionBlockForHours = sliderForHours.Template.FindName("PART_SelectionRange", sliderForHours) as Rectangle;

            timeBlockParentCanvasForHours = selectionBlockForHours.Parent as Canvas;

            sliderForHours.MouseLeftButtonUp += sliderForHours_MouseLeftButtonUp;
            thumbForHours.DragDelta += (a, b) =>
            {
                // The hours slider counts minutes of the day, so its value times 60 gives seconds.
                // A value of 90.5 gives 5430, which is 01:30:30.
                CurrentTimeOfSecond = (int)(sliderForHours.Value * 60);
            };

            thumbForHours.DragCompleted += (a, b) =>
            {
                CurrentTimeOfSecond = (int)(sliderForHours.Value * 60);
                PubEventHelper.Publish<TimeClickEvent, TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            };
        }

        private void sliderForMinutes_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var mouseLocation = e.GetPosition(sender as IInputElement);
            // Maps the click's share of the track width onto the slider range within the current
            // hour. A click at 150 on a 300-wide track lands at half of Maximum, and the hour is
            // kept.
            CurrentTimeOfSecond = CurrentTimeOfSecond / 3600 * 3600 + (int)(mouseLocation.X / trackBackgroundForMinutes.ActualWidth * sliderForMinutes.Maximum);

            //这里要解决一个同步问题,不能明白，如果不异步的话，无法找到有录像的时间块
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Background priority runs this after the dispatcher's pending higher-priority
                // work. CurrentTimeOfSecond is read when this runs, not when it is queued.
                PubEventHelper.Publish<TimeClickEvent, TimeSpan?>(TimeSpan.FromSeconds(CurrentTimeOfSecond));
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void sliderForHours_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var mouseLocation = e.GetPosition(sender as IInputElement);
            // Same mapping over the whole day: the track fraction times Maximum gives minutes, and
            // times 60 gives seconds.
            CurrentTimeOfSecond = (int)(mouseLocation.X / trackBackgroundForHours.ActualWidth * sliderForHours.Maximum * 60);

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
        private void sliderForMinutes_AddBlock(int nStartSecondOfOneDay, int nEndSecondOfOneDay, Brush brush, int nHourIndex)
        {
            // Skips hours the block doesn't touch, that is, when it starts after the hour ends or
            // ends before the hour begins.
            if (nStartSecondOfOneDay >= (nHourIndex + 1) * 3600 || nEndSecondOfOneDay < nHourIndex * 3600)
            {
                return;
            }

            // Clips the block to the hour, so a block from 3000 to 7500 in hour 1 becomes 3600 to
            // 7199, and its width and offset stay inside that hour's track.
            nStartSecondOfOneDay = nStartSecondOfOneDay < nHourIndex * 3600 ? nHourIndex * 3600 : nStartSecondOfOneDay;
            nEndSecondOfOneDay = nEndSecondOfOneDay >= (nHourIndex + 1) * 3600 ? (nHourIndex + 1) * 3600 - 1 : nEndSecondOfOneDay;

            Rectangle rec = new Rectangle();
            rec.SnapsToDevicePixels = false;
            rec.Fill = brush;
            rec.Height = selectionBlockForMinutes.Height;
            // Width and left are fractions of Maximum, scaled to the track width at the time of
            // adding. The left is shifted by timeBlockZeroOffset so that second 0 of the hour
            // lines up with the start of the selection range.
            rec.Width = (nEndSecondOfOneDay - nStartSecondOfOneDay) / sliderForMinutes.Maximum * trackBackgroundForMinutes.ActualWidth;
            var leftOffset = ((nStartSecondOfOneDay - nHourIndex * 3600) / sliderForMinutes.Maximum) * trackBackgroundForMinutes.ActualWidth + timeBlockZeroOffset;
            Canvas.SetLeft(rec, leftOffset);

            if (recInSliderSeconds[nHourIndex] == null)
                recInSliderSeconds[nHourIndex] = new List<Rectangle>();
            recInSliderSeconds[nHourIndex].Add(rec);

            // Only the current hour's rectangles go on the canvas now; other hours are shown when
            // CurrentTimeOfHour switches to them.
            if (nHourIndex == CurrentTimeOfHour)
                timeBlockParentCanvasForMinutes.Children.Add(rec);
        }

        private void sliderForHours_AddBlock(int nStartSecondOfOneDay, int nEndSecondOfOneDay, Brush brush)
        {
            Rectangle rec = new Rectangle();
            rec.SnapsToDevicePixels = false;
            rec.Fill = brush;
            rec.Height = selectionBlockForMinutes.Height;
            // Seconds are divided by 60 in integer arithmetic first, so both width and start are
            // truncated to whole minutes before being scaled to the hours track.
            rec.Width = (nEndSecondOfOneDay - nStartSecondOfOneDay) / 60 / sliderForHours.Maximum * trackBackgroundForHours.ActualWidth;
            var leftOffset = ((nStartSecondOfOneDay) / 60 / sliderForHours.Maximum) * trackBackgroundForHours.ActualWidth + timeBlockZeroOffset;
            Canvas.SetLeft(rec, leftOffset);

            timeBlockParentCanvasForHours.Children.Add(rec);
        }

        private void sliderForMinutes_DragEnter(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, and the flag keeps
        /// tick labels and event handlers from being added twice.
        /// </summary>
        bool _loaded = false;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_loaded)
            {
                InitSliderForMinutes();
                InitSliderForHours();
                // Read after the sliders are set up, since selectionBlockForMinutes comes from the
                // template.
                timeBlockZeroOffset = Canvas.GetLeft(selectionBlockForMinutes);
                _loaded = true;
            }
        }
    }
}
