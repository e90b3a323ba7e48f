/*
 * Drives the signed-in Settings tab through Phone commands against the shared Backend, and checks
 * both the screen text and the member record in the backend's Store. Each test opens a new Phone
 * through Settings(). A test that changes the shared member puts the old value back in a finally
 * block, so later tests in the collection start from the same data.
 */
using System.IO;
using Xunit;

namespace QuanoLin.Tests
{
    // Jobs 27 to 35: the Settings tab, signed in, against the API stand-in. IsSsoEnabled hides the email, password and
    // security question sections of the profile (jobs 28 to 30) and EnableFrench the language switch (job 35).
    [Collection("app")]
    public class SettingsTests
    {
        /// <summary>
        /// xUnit passes this in through the constructor, and every test class in the app collection
        /// gets it, so changes made to its Store outlive a single test unless they are undone.
        /// </summary>
        readonly Backend _backend;

        public SettingsTests(Backend backend) => _backend = backend;

        /// <summary>
        /// Every test here starts from this helper. It signs in on a new Phone, opens the Settings
        /// tab and fails early if the home view is missing or the French option is shown. The
        /// caller owns the returned Phone and disposes it.
        /// </summary>
        Phone Settings()
        {
            var phone = new Phone(_backend).SignIn();
            Assert.Contains("== SettingsHomeView", phone.Do("tab Settings"));
            Assert.DoesNotContain("Français", phone.Screen);
            return phone;
        }

        // Job 27: the profile shows the member, masked banking and a photo kept on the device.
        [Fact]
        public void ProfileShowsMemberBankingAndPhoto()
        {
            using var phone = Settings();
            var screen = phone.Do("tap My account");
            Assert.Contains("== UserProfileView: My account", screen);
            Assert.Contains("[Label] John Doe\n[Label] jdoe", screen);
            // Banking is masked to the last two digits of the transit and institution numbers and
            // the last three of the account number; for example, transit 12312 shows as ***12.
            Assert.Contains("[Tap] Banking | Edit | Transit number | ***12 | Institution number | **03 | Account number | *****123", screen);
            Assert.DoesNotContain("Security question", screen);

            // The stored photo is looked up by the name profile_ plus the member's
            // InsuredDependentId, under the phone's data folder, so the test can check that it is
            // written and later removed.
            var stored = Path.Combine(phone.DataDirectory, $"profile_{_backend.Server.Store.Member("jdoe").Summary.InsuredDependentId}.jpg");
            var photo = Path.Combine(phone.DataDirectory, "photo.png");
            // The picked source is a three-byte file, so the stored copy can be compared byte for
            // byte after Take a photo.
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });
            phone.Do("photo " + photo);
            Assert.Contains("SHEET Profile photo:  [Take a photo] [Choose a photo] [Delete the photo]", phone.Do("tap Grid"));
            // Answering Take a photo returns to the profile, which now shows a picture to tap
            // instead of the grid.
            Assert.Contains("== UserProfileView: My account\n[Tap] picture", phone.Do("answer Take a photo"));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(stored));
            Assert.Contains("SHEET Profile photo", phone.Do("tap picture"));
            Assert.Contains("[Tap Grid]", phone.Do("answer Delete the photo"));
            // Deleting from the sheet brings the grid back and must also remove the stored file.
            Assert.False(File.Exists(stored));
        }

        // Job 31: each check that rejects input shows its message, a wrong current password shows the server's error,
        // a saved change is kept by the API stand-in and shown by the profile.
        [Fact]
        public void UpdateBankingChecksThenSaves()
        {
            // Keeps the store's banking object so that the finally block can put it back after the
            // save below replaces it.
            var member = _backend.Server.Store.Member("jdoe");
            var banking = member.Summary.BankingInformation;
            try
            {
                using var phone = Settings();
                phone.Do("tap My account");
                Assert.Contains("[Entry transit] Transit number: 12312", phone.Do("tap Banking"));
                // First round: no password, an empty transit, two institution digits and six
                // account digits, so all four checks fail at once.
                phone.Do("type transit = ");
                phone.Do("type institution = 12");
                phone.Do("type account = 123456");
                var screen = phone.Do("tap Save");
                Assert.Contains("Please enter your password.", screen);
                Assert.Contains("Please enter the transit number.", screen);
                Assert.Contains("The institution number has 3 digits.", screen);
                Assert.Contains("The account number has 7 to 16 digits.", screen);

                // Second round reaches the other messages of the same checks: three transit digits
                // is too few, and the institution and account fields are empty.
                phone.Do("type passwordEntry = Wrong1234");
                phone.Do("type transit = 123");
                phone.Do("type institution = ");
                phone.Do("type account = ");
                screen = phone.Do("tap Save");
                Assert.Contains("The transit number has 5 digits.", screen);
                Assert.Contains("Please enter the institution number.", screen);
                Assert.Contains("Please enter the account number.", screen);

                // All fields now pass the checks, so the request reaches the server, which rejects
                // the wrong password; the store still holds the old transit number.
                phone.Do("type transit = 54321");
                phone.Do("type institution = 004");
                phone.Do("type account = 7654321");
                Assert.Contains("The current password is incorrect.", phone.Do("tap Save"));
                Assert.Equal("12312", member.Summary.BankingInformation.BankTransitNumber);

                // With the right password the save goes through. The profile shows 54321 as ***21,
                // 004 as **04 and 7654321 as *****321, and the store holds the new values.
                phone.Do("type passwordEntry = Password1");
                screen = phone.Do("tap Save");
                Assert.Contains("== UserProfileView", screen);
                Assert.Contains("Transit number | ***21 | Institution number | **04 | Account number | *****321", screen);
                Assert.Equal(("54321", "004", "7654321"), (member.Summary.BankingInformation.BankTransitNumber, member.Summary.BankingInformation.BankNumber, member.Summary.BankingInformation.AccountNumber));

                // Cancel on the banking form returns to the profile without saving.
                phone.Do("tap Banking");
                Assert.Contains("== UserProfileView", phone.Do("tap Cancel"));
            }
            finally
            {
                member.Summary.BankingInformation = banking;
            }
        }

        // Jobs 32 and 33: About and the terms of use show their CMS content.
        [Theory]
        [InlineData("About", "== AboutView", "About The Example Benefit Trust mobile app")]
        [InlineData("Terms of use", "== TermsView", "Terms of Use This app gives plan members")]
        public void ContentPages(string item, string view, string text)
        {
            // Each InlineData row gives the menu item to tap, the view header to expect and the
            // start of the page's content text.
            using var phone = Settings();
            var screen = phone.Do("tap " + item);
            Assert.Contains(view, screen);
            Assert.Contains(text, screen);
        }

        // Job 34: "write a review" asks the store (the host prints the request).
        [Fact]
        public void WriteReviewAsksTheStore()
        {
            using var phone = Settings();
            // The tap is checked only through the line the host prints when a review is requested.
            Assert.Contains("STORE REVIEW requested", phone.Do("tap Write a review"));
        }
    }
}
