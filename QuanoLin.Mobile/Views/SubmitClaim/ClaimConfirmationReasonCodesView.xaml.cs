using System.Collections.Generic;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimConfirmationReasonCodesView : ClaimConfirmationReasonCodesViewXaml
    {
        public ClaimConfirmationReasonCodesView(List<ExplanationOfBenefit> reasonCodes)
        {
            InitializeComponent();
            
            InitializeInternal(false, false);
            
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            
            ViewModel.SetReasonCodes(reasonCodes);
        }
        
        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            
            ListView listView = (ListView)sender;
            listView.SelectedItem = null;
        }
    }
    
#if LEFT_OUT_COPY // a fuller copy of this class is built (README: files left out)
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class ClaimConfirmationReasonCodesViewXaml : ProtectedContentPage<ClaimConfirmationReasonCodesViewModel> { }
#endif
}
