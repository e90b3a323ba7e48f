/*
 * Code-behind for a list page: tapped items go to the view model's edit command, and totals are
 * recalculated on each appearance outside edit mode.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalExpensesView : DentalExpensesViewXaml
    {
        /// <summary>
        /// Chains to the parameterless constructor so the XAML is loaded before edit mode is set.
        /// </summary>
        public DentalExpensesView(bool editMode, Action doneCallback) : this()
        {
            SetEditMode(editMode, doneCallback);
        }

        public DentalExpensesView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!EditMode)
            {
                ViewModel.CalculateTotals();
            }
        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                // Clearing the selection re-fires this handler with null, which the check skips,
                // and lets the same row be tapped again.
                ViewModel.EditLineItemTappedCommand.Execute(e.SelectedItem);
                ((ListView)sender).SelectedItem = null;
            }
        }
    }
}
