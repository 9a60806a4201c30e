using NinjaPlayer.Contracts.PlayBack;
using NinjaPlayer.DHNetSDK;
using NinjaPlayer.PlayBack;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace NinjaPlayer.Tests
{
    /// <summary>
    /// Channel 0 of the stand-in recorder records 08:00–09:30 and 13:00–13:45 every day, channel 2
    /// from 22:00 to 00:30 the next day (DHRecorder.ini).
    /// </summary>
    public class PlayBackTests
    {
        readonly Program program = Program.Current;
        /// <summary>
        /// DateTime.Today is local midnight, so day.AddHours(n) is n o'clock on the day the test
        /// runs.
        /// </summary>
        readonly DateTime day = DateTime.Today;

        [Fact]
        public void QueryTimeBlocks_GivesTheRecordingsAsSecondsOfTheDay_ClippedToTheWindow()
        {
            program.EnsureLoggedIn();

            var wholeDay = program.PlayBackService.QueryTimeBlocks(Constants.DH_GUID, 0, day, day.AddDays(1).AddSeconds(-1));
            var clipped = program.PlayBackService.QueryTimeBlocks(Constants.DH_GUID, 0, day.AddHours(9), day.AddHours(13.5));
            var toMidnight = program.PlayBackService.QueryTimeBlocks(Constants.DH_GUID, 2, day, day.AddDays(1));

            // Blocks are seconds from midnight: 08:00–09:30 gives 8×3600=28800 to 9.5×3600=34200,
            // and 13:00–13:45 gives 46800 to 49500.
            Assert.Equal(new[] { (28800, 34200), (46800, 49500) }, wholeDay.Select(p => (p.StartSecond, p.EndSecond)));
            // The 09:00–13:30 window moves the first block's start to 32400 and cuts the second
            // block's end to 13.5×3600=48600.
            Assert.Equal(new[] { (32400, 34200), (46800, 48600) }, clipped.Select(p => (p.StartSecond, p.EndSecond)));
            // Channel 2's recording across midnight shows up twice in one day: its tail from the
            // night before as 0–1800 (00:00–00:30), and tonight's part from 79200 (22:00) to the
            // window's end at 86400.
            Assert.Equal(new[] { (0, 1800), (79200, 86400) }, toMidnight.Select(p => (p.StartSecond, p.EndSecond)));
        }

        [Fact]
        public void PlayPauseAndSpeed_DriveThePlayedTime()
        {
            var process = program.OpenPlayBack(0, day.AddHours(8));
            var service = program.PlayBackService;

            Assert.True(service.Pause(process));
            var paused = service.GetPlayedTime(process).Value;
            Thread.Sleep(1100);
            Assert.Equal(paused, service.GetPlayedTime(process));
            // The playback was opened at 08:00 and paused almost at once, so its time lies within
            // two seconds of 08:00.
            Assert.InRange(paused, TimeSpan.FromHours(8), TimeSpan.FromHours(8).Add(TimeSpan.FromSeconds(2)));

            Assert.True(service.Play(process));
            Assert.Equal(PlaySpeed.Fast16X, service.SetPlaySpeed(process, PlaySpeed.Fast16X));
            Thread.Sleep(500);
            // At 16× speed, half a second plays about 8 seconds; asking for at least 6 leaves room
            // for timer slack.
            Assert.True(service.GetPlayedTime(process) - paused >= TimeSpan.FromSeconds(6));

            Assert.Equal(PlaySpeed.Slow4X, service.SetPlaySpeed(process, PlaySpeed.Slow4X));
        }

        [Fact]
        public void PlayBackControls_OnAClosedPlayBack_FailWithoutThrowing()
        {
            var process = program.OpenPlayBack(0, day.AddHours(8));
            // The playback is stopped through the SDK without going through the service, so the
            // service's calls below meet a dead handle.
            DHNETClient.PlayBackControl(((DHPlayBackDevice)process.Info).PlayBackHandle, PlayBackType.Stop);
            var service = program.PlayBackService;

            Assert.False(service.Play(process));
            Assert.Null(service.SetPlaySpeed(process, PlaySpeed.Fast2X));
            Assert.Null(service.GetPlayedTime(process));
        }

        [Fact]
        public void StartDownload_WritesTheDaysRecordingsReportingProgress()
        {
            program.EnsureLoggedIn();
            var file = Path.Combine(Program.NewFolder(), "day.dav");
            var progress = new ConcurrentQueue<long>();

            var process = program.PlayBackService.StartDownload(Constants.DH_GUID, new DownloadSetting(day, day.AddDays(1).AddSeconds(-1), 0, file));
            process.OnProcessUpdated += (sender, e) => progress.Enqueue(e.downloadedSize);

            // WaitForExit runs on a task with a ten-second bound, so a download that never ends
            // fails the test instead of hanging it.
            Assert.True(Task.Run(process.WaitForExit).Wait(TimeSpan.FromSeconds(10)));
            Assert.True(program.PlayBackService.StopDownload(process));
            Assert.True(process.TotalSize > 0);
            Assert.Equal(process.TotalSize, process.CurSize);
            Assert.Equal(process.TotalSize, new FileInfo(file).Length);
            // The handler is attached after StartDownload, so early reports can be missed; at
            // least one report below the total shows that progress came in steps.
            Assert.Contains(progress, p => p < process.TotalSize);
        }

        [Fact]
        public void StopDownload_EndsARunningDownload()
        {
            program.EnsureLoggedIn();
            var file = Path.Combine(Program.NewFolder(), "day.dav");
            var process = program.PlayBackService.StartDownload(Constants.DH_GUID, new DownloadSetting(day, day.AddDays(1).AddSeconds(-1), 0, file));

            // Stopping right after starting ends the download before it is complete; TotalSize may
            // still be 0 if the size was not yet known.
            Assert.True(program.PlayBackService.StopDownload(process));

            Assert.True(process.HasExited);
            Assert.True(process.CurSize < process.TotalSize || process.TotalSize == 0);
            Assert.True(new FileInfo(file).Length < 8100 * 64);
        }
    }
}
