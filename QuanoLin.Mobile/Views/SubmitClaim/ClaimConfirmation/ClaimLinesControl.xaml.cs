/*
 * Grid-based control that loads its XAML, then sets a fixed two-column, one-row layout in code.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimLinesControl : Grid
    {
        public ClaimLinesControl()
        {
            InitializeComponent();
            // Assigning these after InitializeComponent replaces any column or row definitions the
            // XAML set.
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition
                {
                    // The star column takes the width the auto column, sized to its content,
                    // leaves over.
                    Width = GridLength.Star
                },
                new ColumnDefinition
                {
                    Width = GridLength.Auto
                }
            };
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition
                {
                    // A single row fills the control's height.
                    Height = GridLength.Star
                }
            };
        }
    }
}
