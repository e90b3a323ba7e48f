/*
 * Loads the pension legal terms text for display. The constructor starts retrieving content under
 * a fixed key, and when the content arrives it is wrapped in a styled div for HTML rendering; a
 * null item yields an empty div.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Data.Models;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class PensionLegalTermsViewModel : ViewModel<PensionLegalTermsViewResources>
    {
        string _TermsContent = "";
        public string TermsContent
        {
            get { return _TermsContent; }
            set { SetProperty(ref _TermsContent, value); }
        }

        public PensionLegalTermsViewModel()
        {
            StartRetrievingContent("pensionLegalTerms", (item) =>
                                                    TermsContent = $"<div style='color: rgba(0,0,0,0.87);'>{item?.Content }</div>");
        }
    }
}
