// Stand-in for RENMEREXCultures (RENMEREXCultures.Helpers.IOPathHelper): path helpers.
using System.IO;

namespace RENMEREXCultures.Helpers
{
    /// <summary>Helpers for file paths.</summary>
    public static class IOPathHelper
    {
        /// <summary>The folder that holds the file at <paramref name="path"/>.</summary>
        public static string GetPathFromUrl(string path)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
