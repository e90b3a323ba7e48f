/*
 * Code-behind for a XAML-compiled page whose constructor loads its markup, then calls
 * InitializeInternal with both arguments false.
 */
namespace QuanoLin.Mobile.Views.Account
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class UserProfileView : UserProfileViewXaml
    {
        public UserProfileView()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the elements declared in XAML already exist.
            InitializeInternal(false, false);
        }
    }
}
