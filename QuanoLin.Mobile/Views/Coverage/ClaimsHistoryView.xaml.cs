/*
 * Shows a claims history list: the constructor converts the given claims into observable items on
 * the view model, and tapping a row hands the selected item to the view model's tap command.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.Coverage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsHistoryView : ClaimsHistoryViewXaml
	{
	    public ClaimsHistoryView (List<Data.Models.ClaimsHistory> claimsHistory)
		{
			InitializeComponent ();
            InitializeInternal(false, false);
	        ViewModel.ClaimsHistoryListItems = claimsHistory.ToObservable(ViewModel.StringResources);
		}

		private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			if (claimsHistoryList.SelectedItem == null)
				return;
			ViewModel.ClaimItemTappedCommand.Execute(claimsHistoryList.SelectedItem);
			// Clearing the selection removes the row highlight, and a later tap with nothing
			// selected returns early at the null check.
			claimsHistoryList.SelectedItem = null;
		}
	}

    public class ClaimsHistoryViewXaml : PrinelorContentPage<ViewResources.ClaimsHistoryViewResources, ClaimsHistoryViewModel> { }
}
