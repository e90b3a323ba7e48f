using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core.ViewResources;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class AddDentalExpenseViewXaml : PrinelorContentPage<AddDentalExpenseViewResources, AddDentalExpenseViewModel>
    {
        public AddDentalExpenseViewXaml()
        {

        }
    }
}
