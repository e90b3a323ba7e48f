/*
 * Contract for reading the default culture and setting the locale.
 */
namespace QuanoLin.Mobile.Services
{
    public interface ILocalize
    {
        System.Globalization.CultureInfo GetDefaultCultureInfo();
        void SetLocale(System.Globalization.CultureInfo ci);
    }
}
