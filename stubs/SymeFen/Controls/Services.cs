// Stand-in for SymeFen.Mobile.Controls (ILocalizationService, Validation): written from the app's callers.
using System.Collections.Generic;
using Xamarin.Forms;

namespace SymeFen.Mobile.Controls
{
    public interface ILocalizationService
    {
        string CurrentLocale { get; }

        IDictionary<string, string> GetTexts(string section);
    }

    public class Validation
    {
        public bool IsValid { get; set; }
        public string Message { get; set; }
        public Color Color { get; set; } = Color.Red;
    }
}
