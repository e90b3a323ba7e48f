/*
 * Shows a page titled with the given title whose entire body is a terms control loaded with the
 * given content, all built in the constructor.
 */
using QuanoLin.Mobile.Views.Account.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimReview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CertificateAndAuthorization : ContentPage
    {

        public CertificateAndAuthorization(string content,string title)
        {
            InitializeComponent();
            Title = title;
            // Runs after InitializeComponent, so the control assigned here replaces any content
            // the XAML set.
            CreateHtmlControl(content);
        }


        private  void CreateHtmlControl(string content)
        {

            var tControl = new TermsControl()
            {
                Margin = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            tControl.SetWebViewContent(content);

              Content=tControl;

        }

    }
}
