/*
 * Shows the coverage history of the given benefit details by loading the compiled layout, setting
 * up the base view, passing the details to the view model and starting the history load.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoverageHistoryView : CoverageHistoryViewXaml
    {
        public CoverageHistoryView(BenefitDetailsObservable benefitDetails)
        {
            InitializeComponent();
            InitializeInternal(false, false);
            // Set before LoadBenefitHistory is called, so the details are already on the view
            // model when the load starts.
            ViewModel.BenefitDetails = benefitDetails;
            ViewModel.LoadBenefitHistory();
        }
    }
}
