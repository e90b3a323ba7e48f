/*
 * Copies a member resource file's name and URL into bindable properties once, at construction.
 * Later changes to the source record are not reflected, while setting either property here raises
 * change notification.
 */
using QuanoLin.Data.Models.FileUrls;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class ResourceFileObservable : ObservableObject
    {
        string _FileName = string.Empty;
        public string FileName
        {
            get => _FileName;
            set => SetProperty(ref _FileName, value);
        }

        string _URL = string.Empty;
        public string URL
        {
            get => _URL;
            set => SetProperty(ref _URL, value);
        }

        public ResourceFileObservable(MemberResourceFile memberResourceFile)
        {
            FileName = memberResourceFile.FileName;
            URL = memberResourceFile.Url;
        }
    }
}
