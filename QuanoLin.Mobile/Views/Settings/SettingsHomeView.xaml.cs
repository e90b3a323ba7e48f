/*
 * Code-behind for the settings home page; its XAML is compiled at build time and loaded in the
 * constructor.
 */
using QuanoLin.Mobile.ViewModels.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsHomeView : SettingsHomeViewXaml
    {
        public SettingsHomeView()
		{
		    InitializeComponent();

		    // Called after InitializeComponent, so the XAML-defined elements already exist.
		    InitializeInternal(false, false);
		}

	    private void ViewCell_Tapped(object sender, System.EventArgs e)
	    {
		    
	    }
    }
}
