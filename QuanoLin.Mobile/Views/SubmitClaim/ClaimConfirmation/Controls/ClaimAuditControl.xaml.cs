/*
 * Gives the mail, fax and email grids of the claim audit view one auto-height row and a stretching
 * column beside a content-sized column.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimAuditControl : StackLayout
    {
        public ClaimAuditControl()
        {
            // Must run first, because it creates the named grids from the XAML.
            InitializeComponent();
            // Chained assignment hands one collection object to all three grids.
            mailSection.RowDefinitions = faxSection.RowDefinitions = emailSection.RowDefinitions = new RowDefinitionCollection()
{
new RowDefinition
{
Height = new GridLength(1, GridUnitType.Auto),
}
};
            mailSection.ColumnDefinitions = faxSection.ColumnDefinitions = emailSection.ColumnDefinitions = new ColumnDefinitionCollection()
{
new ColumnDefinition
{
// The star column fills the width the auto column leaves over.
Width = new GridLength(1.0, GridUnitType.Star),
},
new ColumnDefinition
{
Width = new GridLength(1, GridUnitType.Auto),
}
};
        }
    }
}
