using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Controls;

namespace QuanoLin.Mobile.Views.Coverage
{
    /// <summary>
    /// Page type that supplies CoInsuranceViewResources and CoInsuranceViewModel as type arguments
    /// to PrinelorContentPage.
    /// </summary>
    public class CoInsuranceViewXaml : PrinelorContentPage<CoInsuranceViewResources, CoInsuranceViewModel>
    {
        /// <summary>
        /// Empty body, so construction runs only the base class's parameterless constructor.
        /// </summary>
        public CoInsuranceViewXaml()
        {
        }
    }
}
