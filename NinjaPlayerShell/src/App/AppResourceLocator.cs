/*
 * Looks up application resources by key; the string form falls back to the key itself when no
 * application or resource exists, so a missing entry shows its key.
 */
using NinjaPlayer.Contracts.App;
using System.ComponentModel.Composition;
using System.Windows;

namespace NinjaPlayerShell.App
{
    [Export(typeof(IResourceLocator))]
    class AppResourceLocator : IResourceLocator
    {
        public object FindResource(string key)
        {
            return Application.Current?.TryFindResource(key);
        }

        public string FindResourceString(string key)
        {
            return FindResource(key)?.ToString() ?? key;
        }
    }
}
