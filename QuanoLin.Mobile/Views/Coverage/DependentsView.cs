/*
 * Code-behind for a XAML-compiled dependents view whose constructor loads its markup, then calls
 * inherited setup with both flags false.
 */
using SymeFen.Mobile.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependentsView : DependentsViewXaml
    {
        public DependentsView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }
    }
}
