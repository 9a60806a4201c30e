// Stand-in for CDFCCultures (CDFCCultures.Managers.ManagerLocator): looks up localised strings in the application resources.
using System.Windows;

namespace CDFCCultures.Managers
{
    /// <summary>Finds localised strings.</summary>
    public static class ManagerLocator
    {
        /// <summary>The string resource named <paramref name="key"/>, or the key itself when there is none.</summary>
        public static string FindResourceString(string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? key;
        }
    }
}
