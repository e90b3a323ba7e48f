/*
 * Builds the benefit details page for one member benefit summary. The view model is used only
 * after InitializeComponent and InitializeInternal have run, and it is given the summary before it
 * is asked to load the details.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BenefitDetailsView : BenefitDetailsViewXaml
    {
        public BenefitDetailsView(MemberBenefitSummaryObservable benefitSummary)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            ViewModel.LoadBenefitSummary(benefitSummary);
            ViewModel.LoadBenefitDetails();
        }
    }
}
