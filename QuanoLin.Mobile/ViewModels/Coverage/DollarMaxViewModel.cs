using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    /// <summary>
    /// Holds the bindable list of dollar maximum entries for a benefit. The list is supplied from
    /// outside this view model.
    /// </summary>
    public class DollarMaxViewModel : ViewModel<DollarMaxViewResources>
    {
        private BatchableObservableCollection<BenefitMaxObservable> _BenefitMaxListItems;
        public BatchableObservableCollection<BenefitMaxObservable> BenefitMaxListItems
        {
            get => _BenefitMaxListItems;
            set => SetProperty(ref _BenefitMaxListItems, value);
        }
    }
}
