using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.ViewModels.Resources;

namespace QuanoLin.Mobile.Views.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResourcesHomeView : ResourcesHomeViewXaml
    {
        public ResourcesHomeView()
        {
            InitializeComponent();
            InitializeInternal(false, false);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ResourcesHomeViewXaml : BaseContentPage<ResourcesHomeViewModel> {}
}
