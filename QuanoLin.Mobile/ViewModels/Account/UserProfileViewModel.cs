/*
 * Profile screen model that copies the name, username, email, security question, masked banking
 * details and profile picture out of ApplicationState. Load runs on construction, after any edit
 * page reports completion through Done, and after every picture action. Edit commands push the
 * matching update page with Done as its completion callback. The picture command offers take,
 * choose or delete and stores the result as a file keyed by the member's InsuredDependentId.
 */
using System;
using System.IO;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.Account;
using QuanoLin.Mobile.Views.Account;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public class UserProfileViewModel : ViewModel<UserProfileViewResources>
    {
        private string _Name;
        private string _Username;
        private string _Useremail;
        private string _SecurityQuestion;
        private string _TransitNumber;
        private string _InstitutionNumber;
        private string _AccountNumber;
        private ImageSource _ProfileImage;
        private bool _ProfileImageAvailable;
        /// <summary>
        /// Read from the application resources at construction, so the LightTextColor key must
        /// exist.
        /// </summary>
        private Color _EditImageColor = (Color)Application.Current.Resources["LightTextColor"];

        public UserProfileViewModel()
        {
            Load();
        }

        public string Name { get => _Name; set => SetProperty(ref _Name, value); }
        public string Username { get => _Username; set => SetProperty(ref _Username, value); }
        public string Useremail { get => _Useremail; set => SetProperty(ref _Useremail, value); }
        public string SecurityQuestion { get => _SecurityQuestion; set => SetProperty(ref _SecurityQuestion, value); }
        public string TransitNumber { get => _TransitNumber; set => SetProperty(ref _TransitNumber, value); }
        public string InstitutionNumber { get => _InstitutionNumber; set => SetProperty(ref _InstitutionNumber, value); }
        public string AccountNumber { get => _AccountNumber; set => SetProperty(ref _AccountNumber, value); }
        public ImageSource ProfileImage { get => _ProfileImage; set => SetProperty(ref _ProfileImage, value); }
        public bool ProfileImageAvailable { get => _ProfileImageAvailable; set => SetProperty(ref _ProfileImageAvailable, value); }
        public Color EditImageColor { get => _EditImageColor; set => SetProperty(ref _EditImageColor, value); }

        private void Load()
        {
            // Expects MemberSummary to be cached, because it is dereferenced without a null check.
            var member = ApplicationState.MemberSummary;
            Name = $"{member.FirstName} {member.LastName}";
            Username = ApplicationState.Username;
            // Prefers the cached profile's email and falls back to the member summary's.
            Useremail = ApplicationState.UserProfile?.Email ?? member.Email;
            SecurityQuestion = ApplicationState.UserProfile?.SecurityQuestion;
            var banking = member.BankingInformation;
            // When banking is not available, the three fields keep their previous values, which
            // are null on the first load.
            if (banking.Available())
            {
                // Keeps the last two digits behind a fixed mask: transit "12345" gives
                // Substring(3), so "***45". Math.Max stops a shorter value from producing a
                // negative index, so "7" gives "***7".
                TransitNumber = "***" + banking.BankTransitNumber.Substring(Math.Max(0, banking.BankTransitNumber.Length - 2));
                InstitutionNumber = "**" + banking.BankNumber.Substring(Math.Max(0, banking.BankNumber.Length - 2));
                // Shows the last three digits: account "1234567" gives Substring(4), so
                // "*****567".
                AccountNumber = "*****" + banking.AccountNumber.Substring(Math.Max(0, banking.AccountNumber.Length - 3));
            }

            // Null bytes mean no picture file exists for this id.
            var bytes = ApplicationState.GetProfileImageBytes(member.InsuredDependentId.ToString());
            ProfileImageAvailable = bytes != null;
            // The bytes are read once, and the factory makes a new stream on each call so the
            // image can be decoded again.
            ProfileImage = bytes == null ? null : ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        /// <summary>
        /// Reloads before popping so this page shows the changed data when it returns to view.
        /// </summary>
        private async void Done()
        {
            Load();
            await Navigation.PopAsync();
        }

        Command _EmailEditTappedCommand;
        public Command EmailEditTappedCommand => _EmailEditTappedCommand ?? (_EmailEditTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(EmailEditTappedCommand));
            await Navigation.PushAsync(new UpdateEmailView(Done));
        }));

        Command _PasswordEditTappedCommand;
        public Command PasswordEditTappedCommand => _PasswordEditTappedCommand ?? (_PasswordEditTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(PasswordEditTappedCommand));
            await Navigation.PushAsync(new UpdatePasswordView(Done));
        }));

        Command _SecuirtyQuestionEditTappedCommand;
        public Command SecuirtyQuestionEditTappedCommand => _SecuirtyQuestionEditTappedCommand ?? (_SecuirtyQuestionEditTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(SecuirtyQuestionEditTappedCommand));
            await Navigation.PushAsync(new UpdateSecurityQuestionView(Done));
        }));

        Command _BankingEditTappedCommand;
        public Command BankingEditTappedCommand => _BankingEditTappedCommand ?? (_BankingEditTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(BankingEditTappedCommand));
            // The banking page also gets a cancel callback that pops without reloading.
            await Navigation.PushAsync(new UpdateBankingView(Done, async () => await Navigation.PopAsync()));
        }));

        Command _ProfileImageTappedCommand;
        public Command ProfileImageTappedCommand => _ProfileImageTappedCommand ?? (_ProfileImageTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(ProfileImageTappedCommand));

            // An answer that matches none of the three options falls through to Load alone.
            var answer = await DisplayActionSheet(StringResources.OptionsQuestion, null,
                new[] { StringResources.TakePictureText, StringResources.UseExistingPictureText, StringResources.DeletePictureText });
            var memberId = ApplicationState.MemberSummary.InsuredDependentId.ToString();

            if (answer == StringResources.DeletePictureText)
            {
                ApplicationState.DeleteProfileImage(memberId);
            }
            else if (answer == StringResources.TakePictureText || answer == StringResources.UseExistingPictureText)
            {
                // Asks for camera or storage permission to match the choice; when it is refused,
                // nothing is saved.
                var camera = answer == StringResources.TakePictureText;
                if (await (camera ? InitializeCameraPermissionsAsync() : InitializeStoragePermissionsAsync()))
                {
                    // The picture stream is disposed after saving, and a null stream saves
                    // nothing.
                    using (var stream = await (camera ? TakePicture() : PickFromGallery()))
                    {
                        if (stream != null)
                        {
                            ApplicationState.SaveProfileImage(memberId, stream);
                        }
                    }
                }
            }

            // Runs for every answer, refreshing the picture whether it was saved, deleted or left
            // alone.
            Load();
        }));
    }
}
