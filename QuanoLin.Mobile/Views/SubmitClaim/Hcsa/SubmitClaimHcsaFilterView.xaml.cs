/*
 * Builds the claim filter page and gives its view model the starting filter plus the apply and
 * reset callbacks, through which the page reports the user's choice back to the caller.
 */
using System;
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitClaimHcsaFilterView : SubmitClaimHcsaFilterViewXaml
    {
        public SubmitClaimHcsaFilterView(Action<HcsaClaimFilter> applyCallback,Action resetCallback,HcsaClaimFilter filterDetails)
        {
            InitializeComponent();
            this.InitializeInternal(false, false);
            // These assignments come after both initialisation calls, so the view model is set up
            // before the filter and callbacks are stored on it.
            this.ViewModel.CurrentFilter = filterDetails;
            ViewModel.ApplyCallback = applyCallback;
            ViewModel.ResetCallback = resetCallback;
        }
    }
}
