/*
 * Walks the extended health care claim flow through Phone commands. OpenService signs in and steps
 * from Submit to the provider page of one service. The tests then pick, search, add or delete a
 * practitioner or clinic, AddLine fills one expense, and Submit passes the review to the
 * confirmation. The two tests that submit a claim run inside Backend.RestoringJdoe. The
 * search-and-add test does not run inside it and checks that its edit never reaches the stored
 * clinics. Results are checked both in the screen dumps and on the seeded Account.
 */
using System;
using System.Globalization;
using System.Linq;
using QuanoLin.Api;
using Xunit;

namespace QuanoLin.Tests
{
    // Job 40: an extended health care claim with a practitioner (or, for "Other Extended Health", a clinic), its expenses,
    // review and confirmation; then the checks of the search, the add-practitioner and add-clinic forms and the lines.
    // Claims and providers go to jdoe's store; each test puts jdoe's claims and providers back as they were.
    [Collection("app")]
    public class EhcClaimTests
    {
        readonly Backend _backend;

        public EhcClaimTests(Backend backend) => _backend = backend;

        /// <summary>
        /// Shortcut to the seeded account whose claims and clinic lists the tests inspect.
        /// </summary>
        Account Jdoe => _backend.Jdoe;

        /// <summary>
        /// Computed once when the class is first used, so every test types and expects the same
        /// day. It is typed into the picker as yyyy-MM-dd and expected on a line as d-MMM-yyyy.
        /// </summary>
        static readonly DateTime Day = DateTime.Today.AddDays(-3);

        /// <summary>
        /// Finds the one dump line starting with the next button and treats it as enabled unless it
        /// ends with "(disabled)". Single throws if the button is missing or shown twice.
        /// </summary>
        static bool NextEnabled(string screen) => !screen.Split('\n').Single(l => l.StartsWith("[Button nextButton]")).EndsWith("(disabled)");

        // From home to the provider page of the service type: responsibilities, claim type, claimant and COB, benefit, service.
        static string OpenService(Phone phone, string service, string cob = "No")
        {
            phone.SignIn();
            phone.Do("tap Submit");
            phone.Do("tap Agree");
            phone.Do("tap New claim");
            phone.Do("tap John Doe");
            // The Yes or No button is chosen by its label. The first test passes Yes and later
            // types a cob amount on its expense line.
            phone.Do($"tap {cob}");
            phone.Do("tap nextButton");
            phone.Do("tap Extended Health Care");
            phone.Do("tap nextButton");
            var screen = phone.Do($"tap {service}");
            // Checking the eligibility text before moving on makes a wrong service name fail here
            // rather than on a later screen.
            Assert.Contains("You can claim:", screen);
            Assert.Contains("== SubmissionTypeSelectionView", phone.Do("tap nextButton"));
            // Returns the provider page dump, either practitioner or clinic selection depending on
            // the service.
            return phone.Do("tap Enter claim details");
        }

        /// <summary>
        /// Adds one complete expense using the shared Day and returns the screen after Done, so
        /// callers can assert on the new row.
        /// </summary>
        static string AddLine(Phone phone, string type, string amount)
        {
            phone.Do("tap Add an expense");
            phone.Do($"date DatePicker = {Day:yyyy-MM-dd}");
            phone.Do($"pick Choose the expense type = {type}");
            phone.Do($"type submittedAmount = {amount}");
            return phone.Do("tap doneButton");
        }

        /// <summary>
        /// Expects the review page, answers No, ticks cert and goes on. The returned dump is the
        /// confirmation screen when the claim goes through.
        /// </summary>
        static string Submit(Phone phone)
        {
            Assert.Contains("== ClaimReviewView", phone.Do("tap nextButton"));
            phone.Do("tap No");
            phone.Do("tap cert");
            return phone.Do("tap nextButton");
        }

        [Fact]
        public void ClaimWithAPractitionerFoundBySearchIsSubmitted() => _backend.RestoringJdoe(() =>
        {
            using var phone = new Phone(_backend);
            var screen = OpenService(phone, "Chiropractor", cob: "Yes");
            Assert.Contains("== PractitionerSelectionView: Chiropractor", screen);
            Assert.Contains("You have no earlier practitioners for this service.", screen);

            // The phone is typed as bare digits; the found row shows it formatted as
            // (506)555-0146.
            phone.Do("type phone = 5065550146");
            phone.Do("type postal = E3B3W8");
            screen = phone.Do("tap Search");
            Assert.Contains("[Group] Chiropractor found\n  [Row] Daniel Roy | (506)555-0146 | 77 Regent Street", screen);
            // Next stays disabled after a search until a practitioner row is chosen.
            Assert.False(NextEnabled(screen));
            phone.Do("tap Daniel Roy");
            screen = phone.Do("tap nextButton");
            Assert.Contains("== EhcExpensesView", screen);
            Assert.Contains("No expenses yet.", screen);

            // The line checks: service date, expense type and amount required, amount at most $10,000, COB below the amount.
            phone.Do("tap Add an expense");
            // Tapping Done on an empty line raises all three required-field messages together.
            screen = phone.Do("tap doneButton");
            Assert.Contains("Please choose the service date.", screen);
            Assert.Contains("Please choose the expense type.", screen);
            Assert.Contains("Please enter an amount above $0.00.", screen);
            phone.Do($"date DatePicker = {Day:yyyy-MM-dd}");
            phone.Do("pick Choose the expense type = Chiropractic X-Ray");
            // 10000.01 is one cent over the $10,000.00 ceiling.
            phone.Do("type submittedAmount = 10000.01");
            screen = phone.Do("tap doneButton");
            Assert.Contains("The amount can't be over $10,000.00.", screen);
            phone.Do("type submittedAmount = 60");
            // A cob of 60 equals the submitted 60, which is not below it. The form stays open with
            // a label right after the cob entry, and the ceiling error is gone.
            phone.Do("type cob = 60");
            screen = phone.Do("tap doneButton");
            Assert.DoesNotContain("The amount can't be over", screen);
            Assert.Matches(@"\[Entry cob\] [^\n]*\$60\n\[Label\] ", screen);
            phone.Do("type cob = 20");
            screen = phone.Do("tap doneButton");
            // The line shows $40.00: the submitted 60 minus the cob of 20.
            Assert.Contains($"[Row] Expense 1 | Service date | {Day.ToString("d-MMM-yyyy", CultureInfo.InvariantCulture)} | Expense type | Chiropractic X-Ray | Amount | $40.00", screen);
            Assert.Contains("[Label] Total\n[Label] $40.00", screen);
            Assert.Contains("| Total | $40.00", phone.Do("tap nextButton"));
            phone.Do("back");

            screen = Submit(phone);
            Assert.Contains("== ClaimConfirmationView", screen);
            // The newest claim in the account is taken as the one just submitted.
            var claim = Jdoe.Claims.Last();
            Assert.Contains(claim.ClaimCode, screen);
            Assert.Contains("Chiropractor", screen);
            Assert.Contains("| COB | $20.00 |", phone.Do("tap Claim lines (1)"));
            Assert.Equal("Chiropractor", claim.ClaimType);
            // The stored line keeps the submitted 60, not the 40 shown after cob, and the chosen
            // expense type is stored as service code CHIROXRAY.
            Assert.Equal(("CHIROXRAY", 60m), (claim.Lines.Single().ServiceCode, claim.Lines[0].SubmitedAmmount));
            // The practitioner chosen from the search ends up in the account's Chiropractor list
            // under its clinic id.
            Assert.Contains(Jdoe.Clinics["Chiropractor"], c => c.ClinicId == 5501);
        });

        [Fact]
        public void SearchAndAddPractitionerRejectBadInputThenAddAndEdit()
        {
            using var phone = new Phone(_backend);
            var screen = OpenService(phone, "Massage Therapist");
            Assert.Contains("[Group] Your earlier practitioners\n  [Row] Chloe Martin | (506)555-0172 | 22 Bay Road", screen);

            // A five-digit phone and this postal code both fail the format checks, so no search
            // result is shown.
            phone.Do("type phone = 50655");
            phone.Do("type postal = D1C1A1");
            screen = phone.Do("tap Search");
            Assert.Contains("Please enter a valid phone number.", screen);
            Assert.Contains("Please enter a valid postal code.", screen);
            phone.Do("type phone = 5065550000");
            phone.Do("type postal = E3B3W8");
            screen = phone.Do("tap Search");
            // A search that finds nothing also offers an Upload image button.
            Assert.Contains("No match for this phone number and postal code.", screen);
            Assert.Contains("[Button] Upload image", screen);

            screen = phone.Do("tap Add a practitioner");
            Assert.Contains("== AddPractitionerView: New Massage Therapist", screen);
            // An empty add-practitioner form lists one message for each required field.
            screen = phone.Do("tap doneButton");
            foreach (var error in new[] { "first name", "last name", "registration number", "clinic name", "address", "city" })
            {
                Assert.Contains($"Please enter the {error}.", screen);
            }
            Assert.Contains("Please choose a province.", screen);
            Assert.Contains("Please enter a valid phone number.", screen);
            Assert.Contains("Please enter a valid postal code.", screen);

            // Every field is filled validly except phone and postal, which repeat the values the
            // search rejected.
            foreach (var (entry, text) in new[] { ("FirstNameText", "Ann"), ("LastNameText", "Roy"), ("RegistrationNumberText", "RMT-12"),
                ("ClinicNameText", "Roy Massage"), ("PhoneText", "50655"), ("AddressText", "3 Elm Street"), ("CityText", "Moncton"), ("PostalText", "D1C1A1") })
            {
                phone.Do($"type {entry} = {text}");
            }
            phone.Do("pick layout = NB");
            screen = phone.Do("tap doneButton");
            Assert.Contains("== AddPractitionerView", screen);
            // Exactly two error labels remain, which shows the other fields and the province now
            // pass.
            Assert.Equal(2, screen.Split('\n').Count(l => l.StartsWith("[Label] Please")));
            Assert.Contains("Please enter a valid phone number.", screen);
            Assert.Contains("Please enter a valid postal code.", screen);

            phone.Do("type PhoneText = 5065550155");
            phone.Do("type PostalText = E1C1A1");
            screen = phone.Do("tap doneButton");
            Assert.Contains("[Group] New Massage Therapist\n  [Row] Ann Roy | (506)555-0155 | 3 Elm Street", screen);
            // Once a new practitioner exists for the claim, the add button is no longer offered.
            Assert.DoesNotContain("[Button] Add a practitioner", screen);
            Assert.True(NextEnabled(screen));

            // Edit reopens the same form, with the Done button relabelled as an update.
            Assert.Contains("[Button doneButton] Update Massage Therapist", phone.Do("tap editButton"));
            phone.Do("type FirstNameText = Anne");
            Assert.Contains("[Row] Anne Roy | (506)555-0155", phone.Do("tap doneButton"));
            // The edit shows on screen but never reaches the account's stored Massage Therapist
            // list.
            Assert.DoesNotContain(Jdoe.Clinics["Massage Therapist"], c => c.FirstName == "Anne");
        }

        [Fact]
        public void OtherExtendedHealthClaimDeletesAndAddsAClinic() => _backend.RestoringJdoe(() =>
        {
            using var phone = new Phone(_backend);
            var screen = OpenService(phone, "Other Extended Health");
            Assert.Contains("== ClinicSelectionView: Other Extended Health", screen);
            Assert.Contains("[Group] Your earlier clinics\n  [Row] Exampleville Hearing Centre", screen);
            // An earlier clinic can be edited in place; its phone is retyped as digits and shown
            // formatted.
            phone.Do("tap editButton");
            phone.Do("type PhoneText = 5065550197");
            Assert.Contains("[Row] Exampleville Hearing Centre | (506)555-0197", phone.Do("tap doneButton"));
            // Goes back to the submission type page and re-enters the provider page before
            // deleting.
            phone.Do("back");
            phone.Do("tap Enter claim details");

            Assert.Contains("Remove this clinic from your list?", phone.Do("tap deleteButton"));
            screen = phone.Do("answer Yes");
            Assert.DoesNotContain("Exampleville Hearing Centre", screen);
            // Answering Yes removes the clinic from the stored list as well as from the screen.
            Assert.Empty(Jdoe.Clinics["Other Extended Health"]);

            screen = phone.Do("tap Add a clinic");
            Assert.Contains("== AddClinicView: Add a clinic", screen);
            screen = phone.Do("tap doneButton");
            // The clinic form has no name or registration fields, so it raises only these six
            // messages.
            foreach (var error in new[] { "enter the clinic name", "enter a valid phone number", "enter the address", "enter the city", "choose a province", "enter a valid postal code" })
            {
                Assert.Contains($"Please {error}.", screen);
            }
            foreach (var (entry, text) in new[] { ("ClinicNameText", "Coast Hearing"), ("PhoneText", "5065550199"), ("AddressText", "1 Dock Street"), ("CityText", "Moncton"), ("PostalText", "E1C1A1") })
            {
                phone.Do($"type {entry} = {text}");
            }
            phone.Do("pick layout = NB");
            screen = phone.Do("tap doneButton");
            Assert.Contains("[Group] New clinic (Other Extended Health)\n  [Row] Coast Hearing | (506)555-0199 | 1 Dock Street", screen);

            Assert.Contains("== EhcExpensesView", phone.Do("tap nextButton"));
            // AddLine returns the expenses screen, which shows the new row with the amount
            // formatted as $900.00.
            Assert.Contains("| Hearing Aids | Amount | $900.00", AddLine(phone, "Hearing Aids", "900"));
            screen = Submit(phone);
            Assert.Contains("== ClaimConfirmationView", screen);
            Assert.Contains("Other Extended Health", screen);
            // Hearing Aids is stored as service code HEARAID, under the claim type of the service.
            Assert.Equal(("Other Extended Health", "HEARAID"), (Jdoe.Claims.Last().ClaimType, Jdoe.Claims.Last().Lines.Single().ServiceCode));
            var kept = Jdoe.Clinics["Other Extended Health"].Single();
            // The stored clinic keeps a formatted phone and a spaced postal code: E1C1A1 typed
            // becomes E1C 1A1.
            Assert.Equal(("Coast Hearing", "(506)555-0199", "E1C 1A1", "NB"), (kept.ClinicName, kept.Phone, kept.PostalCode, kept.Province));
        });
    }
}
