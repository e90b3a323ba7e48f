/*
 * Wraps a dependent for display, building name, relationship, birthdate and status from the model.
 * It loads a profile image from stored bytes as soon as it is created. Two flags decide which
 * picture a view shows: the loaded image, the default placeholder, or neither while the item is
 * selected. LoadProfileImage can be called again to refresh the picture, and IsSelected then works
 * from whatever it left behind.
 */
using System.IO;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
{
    public class DependentObservable : ObservableObject
    {
        private bool _IsSelected;
        private bool _ProfileImageAvailable = false;
        /// <summary>
        /// Read when the object is created, so Application.Current must exist and its resources
        /// must hold the DarkPencilColor key.
        /// </summary>
        private Color _EditImageColor = (Color)Application.Current.Resources["DarkPencilColor"];
        private bool _ShowDefaultProfileImage = true;
        private ImageSource _ProfileImage;

        public DependentObservable(Dependent dependent)
        {
            Dependent = dependent;
            LoadProfileImage();
        }

        public string RelationshipText { get; set; }
        public string BirthdateText { get; set; }

        public Dependent Dependent { get; private set; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                SetProperty(ref _IsSelected, value);

                // While the item is selected, both pictures are hidden, whether or not an image is
                // loaded.
                if (_IsSelected)
                {
                    ProfileImageAvailable = false;
                    ShowDefaultProfileImage = false;
                }
                else
                {
                    // On deselection the flags follow whether an image was loaded, without a new
                    // lookup.
                    if (_ProfileImage == null)
                    {
                        ProfileImageAvailable = false;
                        ShowDefaultProfileImage = true;
                    }
                    else
                    {
                        ProfileImageAvailable = true;
                        ShowDefaultProfileImage = false;
                    }
                }
            }
        }

        /// <summary>
        /// FirstName and LastName are joined with one space, so a missing part leaves a leading or
        /// trailing space.
        /// </summary>
        public string Name { get => Dependent.FirstName + " " + Dependent.LastName; }
        public string Relationship { get => Dependent.Relationship; }
        public string Birthdate { get => Dependent.BirthDate.ToString(AppSettings.DefaultDateFormat) ?? ""; }
        public string Status { get => Dependent.Status; }
        public bool ProfileImageAvailable { get => _ProfileImageAvailable; set => SetProperty(ref _ProfileImageAvailable, value); }
        public Color EditImageColor { get => _EditImageColor; set => SetProperty(ref _EditImageColor, value); }
        public bool ShowDefaultProfileImage { get => _ShowDefaultProfileImage; set => SetProperty(ref _ShowDefaultProfileImage, value); }
        public ImageSource ProfileImage { get => _ProfileImage; set => SetProperty(ref _ProfileImage, value); }

        public void LoadProfileImage()
        {
            // Looks up the bytes by the dependent's id as text; null means no stored image.
            var bytes = SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.GetProfileImageBytes(Dependent.DepId.ToString());

            if (bytes != null)
            {
                // Each time the image source opens it, the factory returns a fresh stream over the
                // same byte array.
                ProfileImage = ImageSource.FromStream(() => new MemoryStream(bytes));
                ProfileImageAvailable = true;
                ShowDefaultProfileImage = false;
            }
            else
            {
                ProfileImage = null;
                ProfileImageAvailable = false;
                ShowDefaultProfileImage = true;
            }
        }
    }
}
