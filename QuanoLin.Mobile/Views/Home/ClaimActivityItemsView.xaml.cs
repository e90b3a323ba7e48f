/*
 * Shows claim items in a page whose title and empty state come from the given collection and title
 * prefix. The constructor hands the collection to the view model, then shows either an empty-state
 * label or a light background, and a tapped row goes to the view model's command.
 */
using SymeFen.Mobile.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimActivityItemsView : ClaimActivityItemsViewXaml
    {
        public ClaimActivityItemsView(BatchableObservableCollection<Models.ClaimItemObservable> claims, string titlePart)
        {
            InitializeComponent();

            ViewModel.ClaimItems = claims;
            InitializeInternal(false, false);

            // For example, a prefix of "Open" and a view model title of "Claims" give "Open
            // Claims" for both the page and the view model.
            this.Title = ViewModel.Title = $"{titlePart} {ViewModel.Title}";

            if (claims.Count == 0)
            {
                // The prefix is lowercased before it is put into the empty-collection message.
                emptyLabel.Text = string.Format(ViewModel.StringResources.EmptyCollection, titlePart.ToLower());

                this.emptyState.IsVisible = true;
                claimsList.IsVisible = false;
            }
            else
            {
                this.BackgroundColor = (Color)Application.Current.Resources["WindowColorLight"];
            }
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            this.ViewModel.ClaimItemTappedCommand.Execute(claimsList.SelectedItem);
            // Clearing the selection after the command runs removes the row highlight.
            claimsList.SelectedItem = null; 
        }
    }
}
