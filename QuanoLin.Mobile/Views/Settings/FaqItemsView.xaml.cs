/*
 * Code-behind for a settings page whose search field moves the animation element to the top while
 * focused and recenters it on losing focus, and whose list passes each selected item to the view
 * model's command.
 */
using SymeFen.Mobile.Core.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamEffects;

namespace QuanoLin.Mobile.Views.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqItemsView : FaqItemsViewXaml
    {
        public FaqItemsView()
        {
            InitializeComponent();
            InitializeInternal(false, true);
        }

        protected override void OnAppearing()
        {
            // Focus handlers are attached on every appearance and cleared again in OnDisappearing.
            search.FocusedCommand(() => { animation.VerticalOptions = LayoutOptions.Start; });
            search.UnfocusedCommand(() => { animation.VerticalOptions = LayoutOptions.Center; });

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {   
            search.ClearFocusedCommands();
            base.OnDisappearing();
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Resetting SelectedItem to null raises ItemSelected again with a null item; this
            // check ignores that event, so the item can be tapped again.
            if (e.SelectedItem != null)
            {
                ViewModel.FaqItemTappedCommand.Execute(e.SelectedItem);
                ((ListView)sender).SelectedItem = null;
            }
        }
    }
}
