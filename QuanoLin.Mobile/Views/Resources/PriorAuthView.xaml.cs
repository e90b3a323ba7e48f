/*
 * Code-behind that passes each tapped list item to the view model's PriorAuthTapped command, then
 * clears the list's selection.
 */
using QuanoLin.Mobile.ViewModels.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Resources
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class PriorAuthView : PriorAuthViewXaml
  {
    public PriorAuthView()
    {
      InitializeComponent ();
      InitializeInternal(false, false);
    }

    void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
    {
      (BindingContext as PriorAuthViewModel).PriorAuthTapped.Execute(e.Item);
      // Clearing the selection keeps the tapped row from staying highlighted.
      priorAuthList.SelectedItem = null;
    }
  }
}
