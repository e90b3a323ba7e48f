/*
 * Shows the view model's HTML text in a web view, loading it once on construction and reloading it
 * whenever the view model reports that its Content property changed.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.ViewModels.Settings;

namespace QuanoLin.Mobile.Views.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : AboutViewXaml
    {
        public AboutView ()
        {
            InitializeComponent ();
            InitializeInternal(listenPropertyChanged: true);

            SetContent(ViewModel.Content);
        }
        
        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(AboutViewModel.Content)))
            {
                // The change may be raised off the UI thread, so the web view update is queued
                // onto the main thread.
                Device.BeginInvokeOnMainThread(() => SetContent(ViewModel.Content));
            }

            // The base handler still runs for every property, including Content.
            base.OnViewModelPropertyChanged(sender, e);
        }

        private void SetContent(string text)
        {
            webview.Source = new HtmlWebViewSource()
            {
                Html = text
            };
        }
    }
}
