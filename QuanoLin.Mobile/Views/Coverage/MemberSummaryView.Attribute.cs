using FFImageLoading;
using FFImageLoading.Forms;
using QuanoLin.Mobile.ViewModels.Coverage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberSummaryView : ContentView
    {
    }
}
