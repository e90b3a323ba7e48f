/*
 * Exposes a bindable collection of beneficiary items for a view; the constructor does nothing, so
 * the collection stays null until something assigns it through the notifying setter.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class BeneficiariesViewModel : ViewModel<BeneficiariesViewResources>
    {
        public BeneficiariesViewModel()
        {

        }

        #region Properties

		BatchableObservableCollection<BeneficiaryObservable> _Beneficiaries;
		public BatchableObservableCollection<BeneficiaryObservable> Beneficiaries
		{
			get { return _Beneficiaries; }
			set { SetProperty(ref _Beneficiaries, value); }
		}
		#endregion
    }
}
