/*
 * Empty view model exported for composition; it holds no state and its constructor does nothing.
 */
using NinjaPlayer.Contracts.PlayBack;
using Prism.Mvvm;
using System.ComponentModel.Composition;

namespace NinjaPlayerShell.PlayBack.ViewModels
{
    [Export]
    public class DateTimePickViewModel : BindableBase
    {
        public DateTimePickViewModel()
        {

        }
    }
}
