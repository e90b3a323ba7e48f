/*
 * Extends WebView with a single settable, parameterless callback property for new-claim taps.
 */
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class CustomWebView : WebView
    {
        public Action OnNewClaimTapped { get; set; }
    }
}
