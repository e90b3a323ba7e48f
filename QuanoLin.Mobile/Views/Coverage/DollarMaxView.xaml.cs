/*
 * Builds the dollar maximum page from benefit details: after the XAML loads and base setup runs,
 * the view model's list is filled from the details' dollar maximum list.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.Views.Coverage.Controls;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DollarMaxView : DollarMaxViewXaml
    {

        public DollarMaxView(BenefitDetailsObservable benefitDetails)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            // The list is converted with the view model's string resources.
            ViewModel.BenefitMaxListItems = benefitDetails.BenefitDetails.DollarMaximumList.ToObservable(ViewModel.StringResources);
        }
    }


    /// <summary>
    /// This non-generic base fixes the page's resource and view model types.
    /// </summary>
    public class DollarMaxViewXaml: PrinelorContentPage<DollarMaxViewResources, DollarMaxViewModel>
    {

    }
}
