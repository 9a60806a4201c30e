// Stand-in for the DH device SDK and one recorder on this machine (no real device, draws no video).
// This file reads DHRecorder.ini, the settings of that recorder: where it is, who may log in,
// how many channels it has and when each channel records every day.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NinjaPlayer.DHNetSDK
{
    /// <summary>
    /// The recorder settings, read once from DHRecorder.ini in the folder of the assembly that
    /// holds DHNETClient. A missing or malformed file makes the first use throw (a
    /// TypeInitializationException around the FileNotFoundException or InvalidDataException).
    /// </summary>
    public static class DHRecorderSettings
    {
        const string FileName = "DHRecorder.ini";

        static readonly IReadOnlyList<(TimeSpan Start, TimeSpan End)>[] schedules;

        static DHRecorderSettings()
        {
            var path = Path.Combine(Path.GetDirectoryName(typeof(DHNETClient).Assembly.Location), FileName);
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }

                int equals = line.IndexOf('=');
                if (equals <= 0)
                {
                    throw Invalid(path, "'" + line + "' is not a key=value line");
                }
                values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }

            Address = Take(values, path, "address");
            UserName = Take(values, path, "user");
            PassWord = Take(values, path, "password");
            ushort port;
            if (!ushort.TryParse(Take(values, path, "port"), NumberStyles.None, CultureInfo.InvariantCulture, out port))
            {
                throw Invalid(path, "port must be a number from 0 to 65535");
            }
            Port = port;
            int channels;
            if (!int.TryParse(Take(values, path, "channels"), NumberStyles.None, CultureInfo.InvariantCulture, out channels) || channels < 1)
            {
                throw Invalid(path, "channels must be a number above 0");
            }
            ChannelCount = channels;

            schedules = new IReadOnlyList<(TimeSpan Start, TimeSpan End)>[channels];
            for (int channel = 0; channel < channels; channel++)
            {
                string key = "channel" + channel.ToString(CultureInfo.InvariantCulture);
                string text;
                values.TryGetValue(key, out text);
                values.Remove(key);
                schedules[channel] = ParseSchedule(text, path, key);
            }

            if (values.Count > 0)
            {
                throw Invalid(path, "unknown key(s) " + string.Join(", ", values.Keys));
            }
        }

        public static string Address { get; }

        public static ushort Port { get; }

        public static string UserName { get; }

        public static string PassWord { get; }

        public static int ChannelCount { get; }

        /// <summary>
        /// The times of day the channel records, every day, in ascending order without overlap.
        /// Empty when the channel records nothing.
        /// </summary>
        public static IReadOnlyList<(TimeSpan Start, TimeSpan End)> GetSchedule(int channel)
        {
            if (channel < 0 || channel >= ChannelCount)
            {
                throw new ArgumentOutOfRangeException(nameof(channel), channel, "The recorder has " + ChannelCount + " channels.");
            }
            return schedules[channel];
        }

        static string Take(Dictionary<string, string> values, string path, string key)
        {
            string value;
            if (!values.TryGetValue(key, out value) || value.Length == 0)
            {
                throw Invalid(path, "'" + key + "' is missing");
            }
            values.Remove(key);
            return value;
        }

        /// <summary>
        /// Reads "08:00-09:30,13:00-13:45"; null or empty means no recording.
        /// </summary>
        static IReadOnlyList<(TimeSpan Start, TimeSpan End)> ParseSchedule(string text, string path, string key)
        {
            var result = new List<(TimeSpan Start, TimeSpan End)>();
            if (string.IsNullOrEmpty(text))
            {
                return result.AsReadOnly();
            }

            foreach (var part in text.Split(','))
            {
                var ends = part.Split('-');
                TimeSpan start;
                TimeSpan end;
                if (ends.Length != 2 || !TryParseTimeOfDay(ends[0], out start) || !TryParseTimeOfDay(ends[1], out end))
                {
                    throw Invalid(path, key + ": '" + part.Trim() + "' is not HH:mm[:ss]-HH:mm[:ss]");
                }
                if (end <= start || (result.Count > 0 && start < result[result.Count - 1].End))
                {
                    throw Invalid(path, key + ": '" + part.Trim() + "' must end after it starts and after the interval before it");
                }
                result.Add((start, end));
            }
            return result.AsReadOnly();
        }

        static bool TryParseTimeOfDay(string text, out TimeSpan time)
        {
            time = TimeSpan.Zero;
            var fields = text.Trim().Split(':');
            if (fields.Length < 2 || fields.Length > 3)
            {
                return false;
            }

            var numbers = new int[3];
            for (int i = 0; i < fields.Length; i++)
            {
                if (!int.TryParse(fields[i], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]))
                {
                    return false;
                }
            }
            if (numbers[1] > 59 || numbers[2] > 59)
            {
                return false;
            }

            time = new TimeSpan(numbers[0], numbers[1], numbers[2]);
            return time <= TimeSpan.FromDays(1);
        }

        static InvalidDataException Invalid(string path, string message)
        {
            return new InvalidDataException(path + ": " + message);
        }
    }
}
