/*
 * Displays one FAQ entry, binding the item to the page and rendering its answer's HTML in a web
 * view.
 */
using QuanoLin.Data.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqItemView : ContentPage
    {
        public FaqItemView (FaqItem item, string title)
        {
            InitializeComponent ();

            BindingContext = item;
            Title          = title;

            // This must follow InitializeComponent, which creates the XAML-named webview element.
            webview.Source = new HtmlWebViewSource {
                Html = "<div style='color: rgba(0,0,0,0.87);'>" + item.Answer.Content + "</div>"
            };
        }
    }
}
