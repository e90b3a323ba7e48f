/*
 * Code-behind for a benefits screen that passes dependent-picker changes and list-item taps to
 * commands on the BenefitsViewModel set as its BindingContext.
 */
using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.ViewModels.Coverage;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BenefitsView
    {
        public BenefitsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects BindingContext to be a BenefitsViewModel whose command is a Command, and passes
        /// the picker's selected value to it.
        /// </summary>
        private void Handle_DependentSelected(object sender, ListPicker.SelectionChangedEventArgs e)
        {
            var pos = e.Value;
            ((BindingContext as BenefitsViewModel).DependentSelectedCommand as Command).Execute(pos);
        }

        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((BindingContext as BenefitsViewModel).BenefitTapped as Command).Execute(e.Item);
            // Clears the row's selection highlight after the tap has been handled.
            benefitList.SelectedItem = null;
        }
    }
}
