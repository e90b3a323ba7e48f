/*
 * Base class for expense pages that can switch into an edit mode. SetEditMode swaps the page's
 * surroundings: it sets an edit title and shows the navigation back button. It also clears the
 * toolbar items and pulls the template's button bar and title bar out of the container grid.
 * Finally it places a single done button in row 2 that runs the caller's callback. The flag it
 * sets is then read by EditMode and by the back-button override.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    public class ExpensesContentPage<TViewResources, TViewModel> : SubmitClaimContentPage<TViewResources, TViewModel> 
        where TViewModel : SubmitClaimViewModel<TViewResources>
        where TViewResources : SymeFen.Mobile.Core.ViewResources
    {
        public ExpensesContentPage()
        {
        }

        /// <summary>
        /// Set only by SetEditMode and never set back to false here, so once the page enters edit
        /// mode it stays there for its lifetime.
        /// </summary>
        private bool _editMode;

        protected void SetEditMode(bool editMode, Action doneCallback)
        {
            // Passing false does nothing at all, so an edit mode already in place is left
            // untouched.
            if (editMode)
            {
                _editMode = true;
                ViewModel.Title = ViewModel.StringResources.GetNonPropertyField("titleEdit");
                NavigationPage.SetHasBackButton(this, true);
                this.ToolbarItems.Clear();
                var buttonBar = this.FindTemplateElementByName<ContentView>(this, "buttonBar");
                var titleBar = this.FindTemplateElementByName<ContentView>(this, "titleBar");
                var container = this.FindTemplateElementByName<Grid>(this, "container");
                if (buttonBar != null)
                {
                    container.Children.Remove(buttonBar);
                }
                if(titleBar != null)
                {
                    container?.Children.Remove(titleBar);
                }

                var doneButton = new Button
                {
                    Text = ViewModel.StringResources.GetCommonField("DoneButtonText"),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = (Color) Application.Current.Resources["ViewSectionColor"],
                    TextColor = (Color) Application.Current.Resources["PrimaryTextColor"],
                    BorderColor = (Color) Application.Current.Resources["ViewSectionColor"],
                    Command = new Command(doneCallback)
                };

                Grid.SetRow(doneButton, 2);
                container.Children.Add(doneButton);
            }
        }

        public bool EditMode => _editMode;

        protected override bool OnBackButtonPressed()
        {
            if (_editMode)
            {
                // Returning false does not cancel the hardware back press and bypasses the base
                // page's handling while editing.
                return false;
            }
            return base.OnBackButtonPressed();
        }
    }
}
