/*
 * Constructs the benefit card view by loading its compiled XAML layout, then calling
 * InitializeInternal with both arguments false.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
namespace QuanoLin.Mobile.Views.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BenefitCardView : BenefitCardViewXaml
    {
        public BenefitCardView()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the elements defined in the XAML already exist
            // when this setup runs.
            this.InitializeInternal(false, false);
        }
    }
}
