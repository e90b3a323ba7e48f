/*
 * Shows a claim confirmation page: the given confirmation items go to the view model, the
 * template's back button is removed from its grid, and the next button gets its label from string
 * resources.
 */
using System.Collections.Generic;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimConfirmationHcsaView : ClaimConfirmationHcsaViewXaml
    {
        public ClaimConfirmationHcsaView(List<SubmitAClaimConfirmation> items)
        {
            InitializeComponent();
            InitializeInternal(listenPropertyChanged: false, useLightWindowColor: false);

            ViewModel.SetClaimConfirmation(items);

            var backButton = this.FindTemplateElementByName<Button>(this, "backButton");
            var nextButton = this.FindTemplateElementByName<Button>(this, "nextButton");

            (backButton.Parent as Grid).Children.Remove(backButton);

            nextButton.Text = ViewModel.StringResources.GetNonPropertyField("ClaimsButtonText");
        }

        /// <summary>
        /// Returning false reports the press as unhandled, so default back handling proceeds.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
