/*
 * Shows the pension legal terms page by placing a terms control, filled with the view model's
 * terms content, into row 1 of the page's root grid.
 */
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewResources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage.Pension
{
    public partial class PensionLegalTermsView : PensionLegalTermsViewXaml
    {
        public PensionLegalTermsView( Action closeCallback )
        {
            this.InitializeComponent();

            InitializeInternal( false, false);

            CreateHtmlControl();
        }

        /// <summary>
        /// Must run after InitializeComponent because it reads the XAML-built Content; a root that
        /// is not a Grid makes the cast yield null and the Add call throw.
        /// </summary>
        private void CreateHtmlControl()
        {
            var _pensionTermsControl = new Views.Account.Controls.TermsControl
            {
                Margin = new Xamarin.Forms.Thickness( 0 ),
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
            };

            _pensionTermsControl.SetWebViewContent( ViewModel.TermsContent );

            Grid.SetRow( _pensionTermsControl, 1 );
            (Content as Grid).Children.Add( _pensionTermsControl );
        }
    }

    /// <summary>
    /// Gives the partial class a non-generic base that fixes its resource and view model types.
    /// </summary>
    public class PensionLegalTermsViewXaml : PrinelorContentPage<PensionLegalTermsViewResources, PensionLegalTermsViewModel>
    {
    }
}
