/*
 * Builds the claim review page from compiled XAML and sets its next button's text from the view
 * model's strings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.ClaimReview.Controls;



namespace QuanoLin.Mobile.Views.SubmitClaim
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimReviewView : ClaimReviewViewXaml {
		public ClaimReviewView ()
		{
			InitializeComponent ();

            InitializeInternal(false, false);
            // This must come after InitializeComponent, which loads the XAML, so that the element
            // named nextButton exists to be found.
            this.FindTemplateElementByName<Button>(this, "nextButton").Text = this.ViewModel.StringResources.GetNonPropertyField("NextButtonText");
		}
	}
}
