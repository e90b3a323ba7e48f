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

#if LEFT_OUT_COPY // a fuller copy of this class is built (README: files left out)
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ResourcesHomeViewXaml : BaseContentPage<ResourcesHomeViewModel> {}
#endif
}
