/*
 * Builds a compiled-XAML coverage page for a caller-supplied collection of beneficiaries, handing
 * that collection to its view model after the page's setup calls.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.ViewModels.Coverage;
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BeneficiariesView : BeneficiariesViewXaml
	{
		public BeneficiariesView (BatchableObservableCollection<BeneficiaryObservable> beneficiaries)
        {
            InitializeComponent ();
            InitializeInternal(false, false);
            // Set only after InitializeComponent and InitializeInternal have both run.
            ViewModel.Beneficiaries = beneficiaries;
		}
	}
}
