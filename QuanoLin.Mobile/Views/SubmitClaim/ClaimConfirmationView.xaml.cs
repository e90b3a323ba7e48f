/*
 * Shows the confirmation for a submitted claim: the constructor loads the XAML, passes the
 * confirmation to the view model, removes the template's back button and relabels its next button
 * from a string resource.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimConfirmationView : ClaimConfirmationViewXaml
	{
		public ClaimConfirmationView(SubmitAClaimConfirmation confirmation)
		{
			InitializeComponent();
			InitializeInternal(false, false);
			ViewModel.SetClaimConfirmation(confirmation);

            var backButton = this.FindTemplateElementByName<Button>(this, "backButton");
            var submitButton = this.FindTemplateElementByName<Button>(this, "nextButton");

            (backButton.Parent as Grid).Children.Remove(backButton);
            submitButton.Text = ViewModel.StringResources.GetNonPropertyField("ClaimsButtonText");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returns false without calling the base method.
            return false;
        }
	}
}
