/*
 * Code-behind for a XAML page that recalculates its view model's totals each time it appears
 * outside edit mode, and passes tapped list rows to the view model's edit command.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class DrugExpensesView : DrugExpensesViewXaml
	{
		public DrugExpensesView (bool editMode, System.Action doneCallback) : this()
		{
			SetEditMode(editMode, doneCallback);
		}

		public DrugExpensesView ()
		{
			InitializeComponent ();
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
				ViewModel.EditLineItemTappedCommand.Execute(e.SelectedItem);
				(sender as ListView).SelectedItem = null;
			}
		}
	}
}
