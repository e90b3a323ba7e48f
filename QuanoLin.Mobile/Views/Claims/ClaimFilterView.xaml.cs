/*
 * Builds the compiled claim filter view and passes the caller's apply and reset callbacks and its
 * current filter to the view model.
 */
using System;
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimFilterView : ClaimHomeFilterViewXaml
    {
        /// <summary>
        /// Standard constructor. Initializes all compiled components
        /// </summary>
        public ClaimFilterView(
            Action<ClaimFilterDetails> applyCallback,
            Action resetCallback,
            ClaimFilterDetails currentFilter)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            // The callbacks are kept on the view model, not the view.
            ViewModel.ApplyCallback = applyCallback;
            ViewModel.ResetCallback = resetCallback;
            // The filter is assigned as given, with no null check here.
            ViewModel.CurrentFilter = currentFilter;
        }
    }
}
