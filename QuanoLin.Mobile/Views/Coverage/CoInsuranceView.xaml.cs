/*
 * Shows a benefit's co-insurance entries: the constructor builds the compiled XAML, runs base
 * setup, then gives the view model the co-insurance list.
 */
namespace QuanoLin.Mobile.Views.Coverage
{
    using Models;
    using ViewModels.Coverage;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoInsuranceView : CoInsuranceViewXaml
    {
        public CoInsuranceView(BenefitDetailsObservable benefitDetails)
        {
            InitializeComponent();

            InitializeInternal(false, false);

            // benefitDetails and its BenefitDetails must not be null, since both are dereferenced
            // here.
            ViewModel.CoInsuranceList = benefitDetails.BenefitDetails.CoInsuranceList;
        }
    }
}
