using System.ComponentModel;
using QuanoLin.Mobile.ViewModels;
using SymeFen.Mobile.Core.Forms.Views.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcceptTermsView : AcceptTermsViewXaml
    {
        public AcceptTermsView(string username)
        {
            InitializeComponent();
            InitializeInternal(true, false);

            SetTermsContent(ViewModel.TermsContent);

            ViewModel.SignedInUsername = username;
        }

        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("TermsContent"))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetTermsContent(ViewModel.TermsContent);
                });
            }

            base.OnViewModelPropertyChanged(sender, e);
        }

        private void SetTermsContent(string text)
        {
            webview.Source = new HtmlWebViewSource()
            {
                Html = text
            };
        }

    }

#if LEFT_OUT_COPY // a fuller copy of this class is built (README: files left out)
    public abstract class AcceptTermsViewXaml : BaseContentPageView<AcceptTermsViewModel>{}
#endif
}
