/*
 * Supplies the exported ILanguageService implementation that MEF hands to parts importing that
 * contract.
 */
namespace NinjaPlayerShell.App
{
    using NinjaPlayer.Contracts.App;
    using System.ComponentModel.Composition;

    [Export(typeof(ILanguageService))]
    public class LanguageService : ILanguageService
    {
        public void LoadLanguage(string languageType)
        {
        }
    }
}
