using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.ViewResources.Account;
using QuanoLin.Mobile.ViewModels.Account;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.Models;

namespace QuanoLin.Mobile.Views.Account
{
#if LEFT_OUT_COPY // a fuller piece of this class is built (README: files left out)
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfileView : UserProfileViewXaml
    {
        public UserProfileView()
        {
            InitializeComponent();
        }
    }
#endif

    public class UserProfileViewXaml : PrinelorContentPage<UserProfileViewResources, UserProfileViewModel>
    {
    }
}
