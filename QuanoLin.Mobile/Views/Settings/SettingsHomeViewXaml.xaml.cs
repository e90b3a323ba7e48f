using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuanoLin.Mobile.ViewModels.Settings;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.Views.Settings
{
    /// <summary>
    /// Defines the <see cref="SettingsHomeViewXaml" />
    /// </summary>
    public class SettingsHomeViewXaml : PrinelorContentPage<SettingsHomeViewResources, SettingsHomeViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsHomeViewXaml"/> class.
        /// </summary>
        public SettingsHomeViewXaml()
        {
        }
    }
}
