/*
 * Pension statements page whose constructor loads the XAML, runs the base setup without
 * property-change listening or the light window colour, then gives the caller's statement
 * collection to the view model. Each list tap sends the selected item to the view model's command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Coverage.Controls;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Views.Coverage
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PensionStatementsView : PensionStatementsViewXaml
	{
		public PensionStatementsView(BatchableObservableCollection<AnnualStatementObservable> statements)
		{
            InitializeComponent();
            InitializeInternal(listenPropertyChanged: false, useLightWindowColor: false);

            this.ViewModel.Statements = statements;
		}

		private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
            if (e.Item != null)
            {
                this.ViewModel.ItemTappedCommand.Execute(MyListView.SelectedItem);
                // Clearing the selection after each handled tap removes the row highlight.
                MyListView.SelectedItem = null;
            }            
        }
    }
}
