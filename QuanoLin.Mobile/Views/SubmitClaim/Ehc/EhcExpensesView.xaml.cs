/*
 * Code-behind for an expenses page: constructors load the XAML and apply the edit mode, totals are
 * recalculated on each appearance outside edit mode, and list rows never stay selected.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EhcExpensesView : EhcExpensesViewXaml
	{
		/// <summary>
		/// Chains to the parameterless constructor, so components exist before the edit mode is
		/// applied.
		/// </summary>
		public EhcExpensesView(bool editMode, Action doneCallback) : this()
		{
			SetEditMode(editMode, doneCallback);
		}

		public EhcExpensesView()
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

        /// <summary>
        /// Clearing the selection lets a tap on the same row raise ItemSelected again.
        /// </summary>
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
	}
}
