/*
 * Holds the coinsurance entries for a benefit as a bindable list and turns the navigation bar on
 * when constructed.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;
using System.Collections.Generic;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class CoInsuranceViewModel : ViewModel<CoInsuranceViewResources>
    {
        private List<BenefitDetailsCoInsurance> _CoInsuranceList;

        public List<BenefitDetailsCoInsurance> CoInsuranceList
        {
            get => _CoInsuranceList;
            set => SetProperty(ref _CoInsuranceList, value);
        }

        public CoInsuranceViewModel()
        {
            ShowNavigationBar = true;
        }
    }
}
