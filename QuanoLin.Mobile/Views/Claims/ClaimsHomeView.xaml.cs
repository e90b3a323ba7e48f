/*
 * Code-behind for the claims home page. It switches between an empty-state overlay and the claim
 * list, builds a load-more footer, and reacts to view model property changes. SetupState and
 * SetupFooter read ViewModel and controls named in the XAML, so they run only after
 * InitializeComponent and InitializeInternal. Property names choose what gets rebuilt: CanLoadMore
 * rebuilds the footer, IsBusy and IsNotBusy add or remove a spinner, ClaimsListVisible reruns
 * SetupState, and ClaimListEmptyAfterFilter toggles a filter overlay.
 */
using FFImageLoading.Forms;
using QuanoLin.Mobile.ViewModels.Claims;
using QuanoLin.Mobile.Views.Claims.Controls;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimsHomeView : ClaimHomeViewXaml
    {
        /// <summary>
        /// Each overlay field is non-null only while its control is a child of root. The null
        /// checks rely on this so a control is never added twice or removed when absent.
        /// </summary>
        EmptyClaimsAfterFilter emptyClaimsAfterFilter;
        ClaimListEmptyState claimListEmptyState;

        public ClaimsHomeView()
        {
            InitializeComponent();

            InitializeInternal(true, false);

            SetupState();
            SetupFooter();
        }

        void SetupFooter()
        {            
            // With nothing more to load, clearing the footer also drops any spinner that is still
            // showing.
            if (!ViewModel.CanLoadMore)
            {
                footer.Children.Clear();
                return;
            }

            // The button's text, command and visibility are bound to the view model, so it hides
            // itself whenever IsNotBusy is false.
            var loadMore = new Button();
            loadMore.SetBinding(Button.TextProperty, "StringResources.LoadMoreButtonText");
            loadMore.SetBinding(Button.CommandProperty, "LoadMoreTappedCommand");
            loadMore.SetBinding(VisualElement.IsVisibleProperty, "IsNotBusy");
            loadMore.Style = Resources["loadMoreButton"] as Style;
            
            footer.Children.Add(loadMore);
        }

        void SetupState()
        {
            // The empty-state overlay spans both grid rows. Hiding the filter, list and submit
            // button leaves only the overlay visible.
            if (!ViewModel.ClaimsListVisible)
            {
                if (claimListEmptyState == null)
                {
                    claimListEmptyState = new ClaimListEmptyState();
                    Grid.SetRowSpan(claimListEmptyState, 2);
                    root.Children.Add(claimListEmptyState);
                }

                filterClaims.IsVisible = false;
                claimsList.IsVisible = false;
                submitButton.IsVisible = false;
                
                BackgroundColor = (Color)Application.Current.Resources["WindowColor"];
            }
            else
            {
                if (claimListEmptyState != null)
                {
                    root.Children.Remove(claimListEmptyState);
                    claimListEmptyState = null;
                }

                filterClaims.IsVisible = true;
                claimsList.IsVisible = true;
                // The submit button shows only when the list is visible and the view model allows
                // submitting.
                submitButton.IsVisible = ViewModel.SubmitClaimAvailable;

                BackgroundColor = (Color)Application.Current.Resources["WindowColorLight"];
            }
        }

        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnViewModelPropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case "CanLoadMore":
                    SetupFooter();
                    break;
                case "IsBusy":
                    // A footer count of 1 means only the button is there. For example, the count
                    // goes from 1 to 2 when the spinner is added, and a repeated IsBusy then adds
                    // nothing.
                    if (ViewModel.IsBusy && footer.Children.Count == 1)
                    {
                        footer.Children.Add(new ActivityIndicator2 { IsRunning = true, Color = (Color)Application.Current.Resources["PrimaryColor"], HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand });
                    }
                    break;
                case "IsNotBusy":
                    if (ViewModel.IsNotBusy && footer.Children.Count > 1)
                    {
                        // The spinner is appended after the button, so the last child is the
                        // spinner.
                        footer.Children.Remove(footer.Children.Last());
                    }
                    break;
                case "ClaimsListVisible":
                    SetupState();
                    break;
                case "ClaimListEmptyAfterFilter":
                    if (ViewModel.ClaimListEmptyAfterFilter && emptyClaimsAfterFilter == null)
                    {
                        emptyClaimsAfterFilter = new EmptyClaimsAfterFilter();
                        // This overlay goes in row 1 only, unlike the empty-state overlay that
                        // spans both rows.
                        Grid.SetRow(emptyClaimsAfterFilter, 1);
                        root.Children.Add(emptyClaimsAfterFilter);
                        BackgroundColor = (Color)Application.Current.Resources["WindowColor"];
                    }
                    else
                    {
                        if (emptyClaimsAfterFilter != null)
                        {
                            root.Children.Remove(emptyClaimsAfterFilter);
                            emptyClaimsAfterFilter = null;
                        }

                        BackgroundColor = (Color)Application.Current.Resources["WindowColorLight"];
                    }
                    break;
                default:
                    break;
            }
        }

        void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The selected item is read here, not e.Item. The null check skips taps that leave
            // nothing selected, and clearing the selection afterwards removes the highlight.
            if (claimsList.SelectedItem != null)
            {                
                ViewModel.ClaimItemTappedCommand.Execute(claimsList.SelectedItem);
                claimsList.SelectedItem = null;
            }
        }
    }
}
