/*
 * Displays caller-supplied HTML inside the webview element created by this view's compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsControl : ContentView
    {
        public TermsControl()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Each call replaces the previous source with a new HtmlWebViewSource that wraps the given
        /// markup unchanged, without setting a base URL.
        /// </summary>
        public void SetWebViewContent(string content)
        {
            webview.Source = new HtmlWebViewSource
                            {
                                Html = content
                            };
        }
    }
}
