/*
 * Renders the view model's TermsContent HTML in a web view, once at construction and again
 * whenever that property changes. The constructor subscribes to the view model's PropertyChanged
 * event, and OnDisappearing removes that handler.
 */
using System;
using System.ComponentModel;
using QuanoLin.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsView : TermsViewXaml
	{
		public TermsView ()
		{
			InitializeComponent ();
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            InitializeInternal(true, false);
            SetTermsContent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The handler is added only in the constructor, so after this the web view stops
            // following TermsContent changes.
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("TermsContent"))
            {
                SetTermsContent();
            }

            base.OnViewModelPropertyChanged(sender, e);
        }

        private void SetTermsContent()
        {
            webview.Source = new HtmlWebViewSource
            {
                Html = ViewModel.TermsContent
            };
        }
    }
}
