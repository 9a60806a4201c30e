// Stand-in for the DH device SDK and one recorder on this machine (no real device, draws no video).
// This file reads DHRecorder.ini, the settings of that recorder: where it is, who may log in,
// how many channels it has and when each channel records every day.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NinjaPlayer.DHNetSDK
{
    /// <summary>
    /// The recorder settings, read once from DHRecorder.ini in the folder of the assembly that
    /// holds DHNETClient: key=value lines, '#' starts a comment line.
    /// </summary>
    public static class DHRecorderSettings
    {
        static readonly Dictionary<string, string> values = File
            .ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(DHNETClient).Assembly.Location), "DHRecorder.ini"))
            .Select(p => p.Trim())
            .Where(p => p.Length > 0 && !p.StartsWith("#", StringComparison.Ordinal))
            .Select(p => p.Split(new[] { '=' }, 2))
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim());

        public static string Address => values["address"];

        public static ushort Port => ushort.Parse(values["port"], CultureInfo.InvariantCulture);

        public static string UserName => values["user"];

        public static string PassWord => values["password"];

        public static int ChannelCount => int.Parse(values["channels"], CultureInfo.InvariantCulture);

        /// <summary>
        /// The times of day the channel records every day, from a line such as
        /// "channel0=08:00-09:30,13:00-13:45"; empty when the channel records nothing.
        /// </summary>
        public static IEnumerable<(TimeSpan Start, TimeSpan End)> GetSchedule(int channel)
        {
            string text;
            values.TryGetValue("channel" + channel, out text);
            return (text ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('-'))
                .Select(p => (TimeSpan.Parse(p[0].Trim(), CultureInfo.InvariantCulture), TimeSpan.Parse(p[1].Trim(), CultureInfo.InvariantCulture)))
                .ToList();
        }
    }
}
