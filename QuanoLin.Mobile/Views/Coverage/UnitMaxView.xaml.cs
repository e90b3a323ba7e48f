/*
 * Shows a benefit's unit maximum list: the constructor loads the XAML, initializes the base page,
 * then turns the list into observable items using the view model's string resources.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.Coverage;
using SymeFen.Mobile.Controls;
using Xamarin.Forms.Xaml;
using ModelExtensions = QuanoLin.Mobile.Models.ModelExtensions;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class UnitMaxView : UnitMaxViewXaml
    {
        public UnitMaxView (BenefitDetailsObservable benefitDetails)
        {
            InitializeComponent ();
            InitializeInternal (false, false);
            
            ViewModel.BenefitMaxListItems = ModelExtensions.ToObservable (benefitDetails.BenefitDetails.UnitMaximumList, ViewModel.StringResources);
        }
    }
    
    /// <summary>
    /// Non-generic subclass that fixes the base page's resource and view model types, so the XAML
    /// partial class can derive from it.
    /// </summary>
    public class UnitMaxViewXaml : PrinelorContentPage<QuanoLin.Mobile.ViewResources.UnitMaxViewResources, UnitMaxViewModel>{}
}
