/*
 * Lets a view give its view model a callback that reads the current password whenever it is
 * needed.
 */
using System;

namespace NinjaPlayerShell.Client
{
    public interface INeedPassword
    {
        Func<string> PassWordFunc { get; set; }
    }
}
