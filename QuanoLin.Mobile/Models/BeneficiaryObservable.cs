/*
 * Presents a pension beneficiary for display. Name, relationship, birthdate and split percentage
 * are derived from the wrapped model on every read. The *Text properties hold strings that callers
 * assign separately, and the image properties go through SetProperty.
 */
using QuanoLin.Data.Models.Pension;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
{
    public class BeneficiaryObservable : ObservableObject
    {
        public BeneficiaryObservable(Beneficiary beneficiary)
        {
            this.Beneficiary = beneficiary;

            LoadProfileImage();
        }

        private bool _ProfileImageAvailable;
        private ImageSource _ProfileImage;

        private void LoadProfileImage()
        {
        }

        public Beneficiary Beneficiary { get; private set; }

        public string RelationshipText { get; set; }

        public string BirthdateText { get; set; }

        public string SplitText { get; set; }

        public string Name
        {
            // Joined with one space, so "Ann" and "Lee" give "Ann Lee". A missing first or last
            // name leaves a leading or trailing space.
            get { return Beneficiary.FirstName + " " + Beneficiary.LastName; }
        }

        public string Relationship
        {
            get { return Beneficiary.Relationship; }
        }

        public string Birthdate
        {
            // Uses the app-wide date format, so changing AppSettings.DefaultDateFormat changes
            // every beneficiary date shown.
            get { return Beneficiary.Birthdate.ToString(AppSettings.DefaultDateFormat) ?? ""; }
        }

        public string Split
        {
            // Appends a percent sign to the numeric split, so a split of 50 reads "50%".
            get { return Beneficiary.Split.ToString() + "%"; }
        }

        public bool ProfileImageAvailable
        {
            get { return _ProfileImageAvailable; }
            set { SetProperty(ref _ProfileImageAvailable, value); }
        }

        public ImageSource ProfileImage
        {
            get { return _ProfileImage; }
            set { SetProperty(ref _ProfileImage, value); }
        }
    }
}
