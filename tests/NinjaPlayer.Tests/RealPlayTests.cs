/*
 * Tests snapshot capture and recording on live views opened through Program.OpenRealPlay on
 * channels 0 to 2, and the message keys shown when a call gets a null process or a zero handle.
 */
using NinjaPlayer.RealPlay;
using System;
using System.IO;
using Xunit;

namespace NinjaPlayer.Tests
{
    public class RealPlayTests
    {
        readonly Program program = Program.Current;

        [Fact]
        public void Capture_WritesTheSnapshotToTheGivenFile()
        {
            var process = program.OpenRealPlay(0);
            // The snaps subfolder does not exist yet, so Capture has to create it.
            var file = Path.Combine(Program.NewFolder(), "snaps", "now.jpg");

            Assert.True(program.RealPlayService.Capture(process, file));

            var picture = File.ReadAllBytes(file);
            // A JPEG file starts with the bytes FF D8 and ends with FF D9.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture[..2]);
            Assert.Equal(new byte[] { 0xFF, 0xD9 }, picture[^2..]);
        }

        [Fact]
        public void SaveReal_CreatesTheFile_AndStopSaveRealClosesIt()
        {
            var process = program.OpenRealPlay(1);
            var file = Path.Combine(Program.NewFolder(), "data.dav");

            Assert.True(program.RealPlayService.SaveReal(process, file));
            Assert.True(File.Exists(file));
            // Opening with FileShare.None throws while the recording holds the file open; after
            // StopSaveReal the same open succeeds.
            Assert.Throws<IOException>(() => File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose());

            Assert.True(program.RealPlayService.StopSaveReal(process));
            File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void SaveRealAndCapture_RefuseWhatTheyCannotUse_WithTheirMessages()
        {
            var process = program.OpenRealPlay(2);
            ((DHRealPlayDevice)process.Info).RealPlayHandle = IntPtr.Zero;
            program.Messages.Clear();

            Assert.False(program.RealPlayService.SaveReal(null, "data.dav"));
            Assert.False(program.RealPlayService.SaveReal(process, "data.dav"));
            Assert.False(program.RealPlayService.Capture(null, "now.jpg"));

            // The messages arrive in call order, one for each refused call.
            Assert.Equal(3, program.Messages.Count);
            Assert.Equal("process can't be null.", program.Messages[0]);
            Assert.Contains("handle", program.Messages[1]);
            Assert.Equal("process can't be null.", program.Messages[2]);
        }
    }
}
