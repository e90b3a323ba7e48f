/*
 * Contract with one method, OpenAppSettings, with no arguments or result.
 */
namespace QuanoLin.Mobile.Services
{
    public interface ISettingsService
    {
        void OpenAppSettings();
    }
}
