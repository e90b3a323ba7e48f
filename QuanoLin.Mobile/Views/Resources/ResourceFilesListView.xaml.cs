/*
 * Compiled-XAML page that shows the member resource files given to its constructor in a list. A
 * tapped row goes to the view model's tap command, and then the selection is cleared.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewModels.Resources;
using QuanoLin.Data.Models.FileUrls;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;

namespace QuanoLin.Mobile.Views.Resources
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResourceFilesListView : ResourceFilesListViewXaml
    {
        public ResourceFilesListView(List<MemberResourceFile> files)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            ViewModel.Items = files.ToObservable();
        }
        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;
            ((Command)ViewModel.ItemTappedCommand).Execute(MyListView.SelectedItem);
            // Clearing the selection removes the highlight and lets the same row be tapped again.
            MyListView.SelectedItem = null; 
        }      
    }
}
