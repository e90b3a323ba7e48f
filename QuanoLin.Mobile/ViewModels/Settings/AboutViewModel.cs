/*
 * Fetches the "about" content and shows it as HTML inside a div with fixed dark text, after
 * removing a fixed heading phrase.
 */
using QuanoLin.Mobile.ViewResources;

using SymeFen.Mobile.Core;


namespace QuanoLin.Mobile.ViewModels.Settings
{
    public class AboutViewModel : ViewModel<AboutViewResources>
    {
        private string _Content = string.Empty;

        public AboutViewModel()
        {
            IsBusy = true;

            StartRetrievingContent("about", (item) =>
            {
                // When item is null, ?. makes the middle part null, and the concatenation leaves
                // an empty div.
                Content = "<div style='color: rgba(0,0,0,0.87);'>" + item?.Content.Replace("About QuanoLin Inc.", "") + "</div>";
            });
        }

        public string Content
        {
            get { return _Content; }
            set { SetProperty(ref _Content, value); }
        }
    }
}
