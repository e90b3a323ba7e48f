/*
 * Xamarin.Forms view whose list picker passes each selected value to its view model's benefit
 * period command.
 */
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.Controls;


using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HCSAView : ContentView
    {
        public HCSAView()
        {
            InitializeComponent();
        }
        void Handle_PeriodSelected(object sender, ListPicker.SelectionChangedEventArgs e)
        {
            var value = e.Value;
            
            (this.BindingContext as HCSAViewModel).BenefitPeriodSelectedCommand.Execute(value);
        }
    }
}
