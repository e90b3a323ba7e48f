/*
 * Base page for claim submission screens whose footer grid holds a load-more button and, while
 * loading, a spinner. After the base initialization it builds the footer from the view model's
 * CanLoadMore and removes the template's "loading" element. View model property changes then
 * rebuild the footer or add and remove the spinner. The footer's child count is the shared state:
 * one child means only the button, two means the spinner is showing.
 */
using System.Linq;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public abstract class ClaimContentPage<TViewResources, TViewModel> : SubmitClaimContentPage<TViewResources, TViewModel>
        where TViewResources : SymeFen.Mobile.Core.ViewResources
        where TViewModel : SubmitClaimViewModel<TViewResources>
    {
        /// <summary>
        /// Subclasses supply the grid this page clears and fills with the button and spinner.
        /// </summary>
        internal abstract Grid Footer { get; }

        public ClaimContentPage()
        {
        }

        protected override void InitializeInternal(bool listenPropertyChanged = false, bool useLightWindowColor = false)
        {
            base.InitializeInternal(listenPropertyChanged, useLightWindowColor);

            // SetupFooter reads ViewModel, so it must run after the base initialization.
            this.SetupFooter();

            var loading = this.FindTemplateElementByName<Loading>(this, "loading");
            // The template's loading element, when found, is detached from its parent grid; if it
            // is absent nothing changes.
            if (loading != null)
            {
                (loading.Parent as Grid).Children.Remove(loading);
            }
        }

        private void SetupFooter()
        {
            if (!this.ViewModel.CanLoadMore)
            {
                // An emptied footer has zero children, so a later IsBusy change adds no spinner.
                this.Footer.Children.Clear();
                return;
            }

            var button = new Button();
            button.SetBinding(Button.TextProperty, "StringResources.LoadMoreButtonText");
            button.SetBinding(Button.CommandProperty, "LoadMoreTappedCommand");
            // Bound to IsNotBusy, the button hides while the view model is busy.
            button.SetBinding(Button.IsVisibleProperty, "IsNotBusy");
            button.Style = this.Resources["loadMoreButton"] as Style;
            this.Footer.Children.Add(button);
        }

        protected override void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnViewModelPropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case nameof(ViewModel.CanLoadMore):
                    this.SetupFooter();
                    break;
                case nameof(ViewModel.IsBusy):
                    // A count of 1 means only the button is present, so one spinner is added and
                    // the count becomes 2.
                    if (this.ViewModel.IsBusy && this.Footer.Children.Count == 1)
                    {
                        this.Footer.Children.Add(new ActivityIndicator2()
                        {
                            IsRunning = true,
                            Color = (Color)Application.Current.Resources["PrimaryColor"],
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand
                        });
                    }
                    break;
                case nameof(ViewModel.IsNotBusy):
                    // A count above 1 means the spinner follows the button; removing the last
                    // child leaves the button alone.
                    if (this.ViewModel.IsNotBusy && this.Footer.Children.Count > 1)
                    {
                        this.Footer.Children.Remove(this.Footer.Children.Last());
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
