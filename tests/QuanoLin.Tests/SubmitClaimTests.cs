/*
 * Walks the claim submission flow on a signed-in Phone and checks the screens, the field checks
 * and what the Store records for jdoe. Start takes a new Phone from home through responsibilities,
 * claim type, claimant and COB to the benefit type page. DrugLine fills and adds one drug expense,
 * Submit finishes the review page, and Receipt writes a picture file for the photo command. Tests
 * that reach Submit run inside RestoringJdoe and read the new claim as the last entry of
 * Jdoe.Claims. Enabled reads a button's state from the screen text.
 */
using System;
using System.IO;
using System.Linq;
using QuanoLin.Api;
using Xunit;

namespace QuanoLin.Tests
{
    // Jobs 37-39, 41 and 42: start a claim (responsibilities, claim type, claimant and COB), drug and dental claims, claims
    // by receipts, review and confirmation; then the checks of the drug and dental lines and the receipt limits.
    // Claims and providers go to jdoe's store; each test puts jdoe's claims and providers back as they were.
    [Collection("app")]
    public class SubmitClaimTests
    {
        readonly Backend _backend;

        public SubmitClaimTests(Backend backend) => _backend = backend;

        /// <summary>
        /// The jdoe account held by the Backend; claims and providers submitted here are read back
        /// from it.
        /// </summary>
        Account Jdoe => _backend.Jdoe;

        /// <summary>
        /// A service date three days before today, in the yyyy-MM-dd form that the date command
        /// takes. Being a static readonly field, it is computed once for the class.
        /// </summary>
        static readonly string Day = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd");

        /// <summary>
        /// Finds the first screen line that starts with the given prefix and reports it enabled
        /// unless that line ends with (disabled). First throws if no line matches, which fails the
        /// test.
        /// </summary>
        static bool Enabled(string screen, string line) => !screen.Split('\n').First(l => l.StartsWith(line)).EndsWith("(disabled)");

        // From home to the benefit type page: responsibilities, new claim, claimant and COB.
        static string Start(Phone phone, string claimant = "Jane Doe", string cob = "No")
        {
            // Signs in first, so the caller passes a new Phone. The claimant and the COB answer
            // are tapped by their labels, and the screen returned is the benefit type page.
            phone.SignIn();
            phone.Do("tap Submit a claim");
            phone.Do("tap I agree");
            phone.Do("tap New claim");
            phone.Do($"tap {claimant}");
            phone.Do($"tap {cob}");
            return phone.Do("tap Next");
        }

        static string DrugLine(Phone phone, string cost = "40.00")
        {
            // Fills every field of the open drug expense form and taps doneButton, returning the
            // screen after it. With the default cost of 40.00 and the 10.00 dispensing fee, the
            // line amount is $50.00.
            phone.Do($"date DatePicker = {Day}");
            phone.Do("type din = 02295318");
            phone.Do("type rx = 123");
            phone.Do("type daySupply = 30");
            phone.Do("pick Quantity type = TAB");
            phone.Do("type drugQuantity = 30");
            phone.Do($"type drugCost = {cost}");
            phone.Do("type DispenseFee = 10.00");
            return phone.Do("tap doneButton");
        }

        static string Submit(Phone phone, string review)
        {
            // On the review page, answers No, checks that Next stays disabled until the cert box
            // is ticked, then taps Next and returns the screen that follows.
            Assert.Contains("== ClaimReviewView", review);
            phone.Do("tap No");
            Assert.False(Enabled(phone.Screen, "[Button nextButton]"));
            phone.Do("tap cert");
            return phone.Do("tap nextButton");
        }

        // A picture on the phone, in its data folder.
        static string Receipt(Phone phone, string name)
        {
            // The Guid makes each path unique, so two calls never share a file even when given the
            // same name.
            var path = Path.Combine(phone.DataDirectory, $"receipt-{Guid.NewGuid():N}-{name}.png");
            // The last byte is the first character of name, so files made from names with
            // different first characters also differ in content.
            File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, (byte)name[0] });
            return path;
        }

        [Fact]
        public void StartAsksResponsibilitiesOnceThenClaimTypeClaimantAndCob()
        {
            using var phone = new Phone(_backend);
            phone.SignIn();
            Assert.Contains("== MemberResponsibilitiesView", phone.Do("tap Submit a claim"));
            Assert.Contains("Keep your original receipts", phone.Screen);
            var screen = phone.Do("tap I agree");
            Assert.Contains("== ClaimTypeSelectionView", screen);
            Assert.Contains("[Tap] HCSA claim", screen);
            screen = phone.Do("tap New claim");
            Assert.Contains("== ClaimantSelectionView", screen);
            // Next stays disabled with no claimant chosen, and the COB answer on its own does not
            // enable it.
            Assert.Contains("[Row] Jack Doe | Relationship | Child", screen);
            Assert.False(Enabled(screen, "[Button nextButton]"));
            Assert.Contains("other plan paid", phone.Do("tap What is COB?"));
            Assert.Contains("== ClaimantSelectionView", phone.Do("tap Done"));
            phone.Do("tap Yes");
            Assert.False(Enabled(phone.Screen, "[Button nextButton]"));
            // Choosing a claimant after the COB answer enables Next.
            Assert.True(Enabled(phone.Do("tap Jack Doe"), "[Button nextButton]"));
            Assert.Contains("== BenefitTypeSelectionView", phone.Do("tap Next"));

            // Leaving the claim from the toolbar asks first. After that, and after a restart,
            // Submit a claim goes straight to the claim type page without asking for the agreement
            // again.
            Assert.Contains("Leave this claim?", phone.Do("tap ToolbarItem"));
            Assert.Contains("== HomeView", phone.Do("answer Yes"));
            Assert.Contains("== ClaimTypeSelectionView", phone.Do("tap Submit a claim"));
            phone.Restart();
            Assert.Contains("== ClaimTypeSelectionView", phone.Do("tap Submit a claim"));
        }

        [Fact]
        public void DrugClaimWithASearchedPharmacyIsSubmittedAndListed() => _backend.RestoringJdoe(() =>
        {
            using var phone = new Phone(_backend);
            Start(phone);
            phone.Do("tap Drug");
            var screen = phone.Do("tap Enter claim details");
            // The pharmacy list already shows a provider from the Store. Searching by phone and
            // postal code gives another result, which is chosen.
            Assert.Contains("[Row] Main Street Pharmacy", screen);
            phone.Do("type phone = 5065550177");
            phone.Do("type postal = E3B 1A1");
            Assert.Contains("[Row] Riverside Pharmacy | (506)555-0177", phone.Do("tap Search"));
            phone.Do("tap Riverside Pharmacy");
            Assert.Contains("== DrugExpensesView", phone.Do("tap Next"));
            phone.Do("tap Add an expense");
            // Typing a valid DIN shows the drug's name before the line is added.
            Assert.Contains("APO-ATORVASTATIN 80 MG TABLET", phone.Do("type din = 02295318"));
            screen = DrugLine(phone);
            // The amount is the drug cost plus the dispensing fee: 40.00 + 10.00 = $50.00.
            Assert.Contains("| Type | Drug | Amount | $50.00", screen);

            screen = Submit(phone, phone.Do("tap Next"));
            Assert.Contains("== ClaimConfirmationView", screen);
            var claim = Jdoe.Claims.Last();
            // The last claim in Jdoe.Claims carries the benefit, the first dependent id, the DIN
            // as its service code and the 50.00 amount.
            Assert.Equal(("Drug", 687039, "02295318", 50m), (claim.BenefitName, claim.DependentId[0], claim.Lines[0].ServiceCode, claim.Lines[0].SubmitedAmmount));
            // The pharmacy found by the search is saved among jdoe's drug providers.
            Assert.Contains(Jdoe.Clinics["Drug"], c => c.ClinicId == 5101);
            Assert.Contains($"[Label] {claim.ClaimCode}", screen);
            Assert.Contains("[Label] $50.00", screen);
            // From the confirmation the test opens the lines list, then one line's status history,
            // goes back twice, returns home and checks that the Claims tab lists the new claim
            // code.
            Assert.Contains("APO-ATORVASTATIN 80 MG TABLET | Submitted | $50.00", phone.Do("tap Claim lines (1)"));
            Assert.Contains("[Row] PEND1 | Your claim has been received", phone.Do("tap APO-ATORVASTATIN"));
            phone.Do("back");
            phone.Do("back");
            Assert.Contains("== HomeView", phone.Do("tap Claims"));
            Assert.Contains(claim.ClaimCode, phone.Do("tab Claims"));
        });

        [Fact]
        public void DrugLineChecksRejectInputAndTheListHoldsSevenLines()
        {
            using var phone = new Phone(_backend);
            // With COB answered Yes, the drug form has the cob field used below.
            Start(phone, cob: "Yes");
            phone.Do("tap Drug");
            phone.Do("tap Enter claim details");
            phone.Do("type phone = 555");
            phone.Do("type postal = ZZZ");
            // An invalid phone number and postal code show both messages, so a listed pharmacy is
            // chosen instead.
            var screen = phone.Do("tap Search");
            Assert.Contains("Please enter a valid phone number.", screen);
            Assert.Contains("Please enter a valid postal code.", screen);
            phone.Do("tap Main Street Pharmacy");
            phone.Do("tap Next");
            phone.Do("tap Add an expense");
            // Add on an empty form shows one message per required field, and each is matched by
            // part of its text.
            screen = phone.Do("tap Add");
            foreach (var message in new[] { "choose the service", "enter the Rx", "enter the days'", "choose the quantity", "enter the quantity.", "enter the drug", "enter the dispensing" })
            {
                Assert.Contains("Please " + message, screen);
            }
            Assert.Contains("The DIN entered is not valid.", phone.Do("type din = 12345678"));
            // The total follows the typed cost even before the line is added.
            Assert.Contains("[Label] Total\n[Label] $120.00", phone.Do("type drugCost = 120"));
            // DrugLine types a valid DIN and all the other fields again, so only the cost over the
            // 10,000.00 cap fails here.
            Assert.Contains("The drug cost can't be over $10,000.00.", DrugLine(phone, cost: "10000.01"));
            // With 60.00 from the other plan against a 50.00 total the line is refused. With 5.00
            // it is added at 50.00 - 5.00 = $45.00.
            phone.Do("type cob = 60.00");
            Assert.Contains("The other plan's amount must be less than the total.", DrugLine(phone));
            phone.Do("type cob = 5.00");
            Assert.Contains("Amount | $45.00", DrugLine(phone));

            // Six more lines, each with cob set back to 0, make seven in all, after which Add an
            // expense is disabled.
            for (var i = 2; i <= 7; i++)
            {
                phone.Do("tap Add an expense");
                phone.Do("type cob = 0");
                screen = DrugLine(phone);
            }
            Assert.Contains("[Row] Expense 7", screen);
            Assert.False(Enabled(screen, "[Button] Add an expense"));
            // Editing a line and pressing done returns to the list with nothing changed.
            phone.Do("tap editButton");
            Assert.Contains("== DrugExpensesView", phone.Do("tap doneButton"));
            // No keeps all seven lines. Yes removes one, so no Expense 7 row is left and Add an
            // expense is enabled again.
            Assert.Contains("Delete this expense?", phone.Do("tap deleteButton"));
            Assert.Contains("[Row] Expense 7", phone.Do("answer No"));
            phone.Do("tap deleteButton");
            screen = phone.Do("answer Yes");
            Assert.DoesNotContain("Expense 7", screen);
            Assert.True(Enabled(screen, "[Button] Add an expense"));
        }

        [Fact]
        public void DentalClaimIsUploadOnlyAfterAnAccidentElseTheCodeDecidesTheFields() => _backend.RestoringJdoe(() =>
        {
            using var phone = new Phone(_backend);
            Start(phone, "John Doe");
            // Dental asks about an accident first. Yes opens the accident page; going back and
            // answering No leads to the dentist choice and the expense form.
            Assert.Contains("Is this claim due to an accident?", phone.Do("tap Dental"));
            var screen = phone.Do("answer Yes");
            Assert.Contains("== DentalAccidentView", screen);
            phone.Do("back");
            phone.Do("tap Dental");
            phone.Do("answer No");
            phone.Do("tap Enter claim details");
            phone.Do("tap Robert Chen");
            phone.Do("tap Next");
            phone.Do("tap Add an expense");
            // The tooth code, lab charge and surface links depend on the procedure code: none
            // shows for 01202, and all show for 25123.
            var fields = new[] { "[Entry toothCode]", "[Entry labCharge]", "[Link] V(B)" };
            Assert.False(fields.Any(phone.Do("type procedureCode = 01202").Contains));
            screen = phone.Do("type procedureCode = 25123");
            Assert.True(fields.All(screen.Contains));
            phone.Do($"date DatePicker = {Day}");
            phone.Do("type toothCode = 16");
            phone.Do("tap O");
            phone.Do("tap D");
            Assert.Contains("[Link] I (disabled)", phone.Do("tap M"));
            phone.Do("type dentistFee = 300");
            phone.Do("type labCharge = 100");
            // The amount adds the dentist fee and the lab charge: 300 + 100 = $400.00. Editing
            // shows the same fields again and keeps that amount.
            Assert.Contains("Amount | $400.00", phone.Do("tap doneButton"));
            Assert.True(fields.All(phone.Do("tap editButton").Contains));
            Assert.Contains("Amount | $400.00", phone.Do("tap doneButton"));
            // Adds two more lines, with fees of 60 and 30 and no tooth fields, giving three rows.
            foreach (var fee in new[] { "60", "30" })
            {
                phone.Do("tap Add an expense");
                phone.Do($"date DatePicker = {Day}");
                phone.Do("type procedureCode = 01202");
                phone.Do($"type dentistFee = {fee}");
                screen = phone.Do("tap doneButton");
            }
            Assert.Contains("[Row] Expense 2 | Service date | " + Phone.Day(DateTime.Today.AddDays(-3)) + " | Type | Dental | Amount | $60.00 | [deleteButton] [editButton]", screen);
            // Deletes the $60.00 second row through its own delete button, so the total becomes
            // 400 + 30 = $430.00 and no third row is left.
            Assert.Contains("Delete this expense?", phone.Do("tap Expense 2 / deleteButton"));
            screen = phone.Do("answer Yes");
            Assert.Contains("Amount | $30.00 | [deleteButton] [editButton]\n[Label] Total\n[Label] $430.00", screen);
            Assert.DoesNotContain("Expense 3", screen);

            Assert.Contains("== ClaimConfirmationView", Submit(phone, phone.Do("tap Next")));
            var claim = Jdoe.Claims.Last();
            // The stored claim keeps the first line's code, its description and 400.00, and the
            // two remaining amounts in order.
            Assert.Equal(("Dental", "25123", "Inlay, 3 Surfaces", 400m), (claim.BenefitName, claim.Lines[0].ServiceCode, claim.Lines[0].ServiceCodeDescription, claim.Lines[0].SubmitedAmmount));
            Assert.Equal(new[] { 400m, 30m }, claim.Lines.Select(l => l.SubmitedAmmount));
        });

        [Fact]
        public void DentalLineChecksRejectInput()
        {
            using var phone = new Phone(_backend);
            Start(phone, "John Doe");
            phone.Do("tap Dental");
            phone.Do("answer No");
            phone.Do("tap Enter claim details");
            phone.Do("tap Robert Chen");
            phone.Do("tap Next");
            phone.Do("tap Add an expense");
            // Goes through the procedure code checks: empty, three digits, then an unknown
            // five-digit code.
            Assert.Contains("Please enter the procedure code.", phone.Do("tap doneButton"));
            phone.Do("type procedureCode = 123");
            Assert.Contains("The procedure code has 5 digits.", phone.Do("tap doneButton"));
            Assert.Contains("The procedure code entered is not valid.", phone.Do("type procedureCode = 99999"));
            phone.Do("type procedureCode = 23113");
            // For 23113, tooth 99 is refused. With a single surface and a fee over the cap, both
            // messages show together.
            Assert.Contains("The tooth code entered is not valid for this procedure.", phone.Do("type toothCode = 99"));
            phone.Do("type toothCode = 16");
            phone.Do("tap O");
            phone.Do("type dentistFee = 10000.01");
            var screen = phone.Do("tap doneButton");
            Assert.Contains("Please select 3 tooth surfaces.", screen);
            Assert.Contains("The dentist fee can't be over $10,000.00.", screen);
            // Code 27211 with a fee of 0 asks for both the dentist fee and a lab charge.
            phone.Do("type procedureCode = 27211");
            phone.Do("type dentistFee = 0");
            screen = phone.Do("tap doneButton");
            Assert.Contains("Please enter the dentist fee.", screen);
            Assert.Contains("Please enter the lab charge.", screen);
            phone.Do("type labCharge = 100");
            phone.Do($"date DatePicker = {Day}");
            // With 71101 and a fee of 95, the line is added at $95.00, without the lab charge of
            // 100 typed earlier.
            phone.Do("type procedureCode = 71101");
            phone.Do("type dentistFee = 95");
            Assert.Contains("Amount | $95.00", phone.Do("tap doneButton"));
        }

        [Fact]
        public void ClaimByReceiptsIsSubmittedWithItsFiles() => _backend.RestoringJdoe(() =>
        {
            using var phone = new Phone(_backend);
            Start(phone);
            phone.Do("tap Drug");
            // photo sets the file that the next pick returns. The first receipt comes from Camera
            // and the second from Photo library, and the second question is answered without
            // tapping Upload image again.
            phone.Do($"photo {Receipt(phone, "a")}");
            Assert.Contains("Add a receipt from", phone.Do("tap Upload image"));
            phone.Do("answer Camera");
            phone.Do($"photo {Receipt(phone, "b")}");
            phone.Do("answer Photo library");
            var screen = phone.Do("back");
            // Each receipt shows as one SvgIconButton image line, so counting those lines counts
            // the receipts.
            Assert.Equal(2, screen.Split('\n').Count(l => l == "[Image SvgIconButton]"));

            Assert.Contains("== ClaimConfirmationView", Submit(phone, phone.Do("tap Next")));
            var claim = Jdoe.Claims.Last();
            // Both files reach the stored claim as receipts with an image content type.
            Assert.Equal(("Drug", 2), (claim.BenefitName, claim.Receipts.Count));
            Assert.All(claim.Receipts, r => Assert.StartsWith("image/", r.ContentType));
        });

        [Fact]
        public void ReceiptsAreAtMostSixWithoutDuplicates()
        {
            using var phone = new Phone(_backend);
            Start(phone);
            phone.Do("tap Drug");
            var photo = Receipt(phone, "x");
            phone.Do($"photo {photo}");
            // The same file picked a second time is refused as a duplicate, and dismissing the
            // message leaves the file on disk.
            phone.Do($"photo {photo}");
            phone.Do("tap Upload image");
            phone.Do("answer Photo library");
            Assert.Contains("This receipt is already in the claim.", phone.Do("answer Photo library"));
            phone.Do("answer OK");
            Assert.True(File.Exists(photo));
            // After the only receipt is deleted, the same file is accepted again.
            Assert.Contains("Delete this receipt?", phone.Do("tap SvgIconButton"));
            Assert.Contains("Add a receipt from", phone.Do("answer Yes"));
            phone.Do($"photo {photo}");
            Assert.DoesNotContain("This receipt is already in the claim.", phone.Do("answer Photo library"));
            // Five more files make six receipts in all, after which Add another receipt is
            // disabled.
            for (var i = 0; i < 5; i++)
            {
                phone.Do($"photo {Receipt(phone, i.ToString())}");
                phone.Do("answer Camera");
            }
            var screen = phone.Screen;
            Assert.Equal(6, screen.Split('\n').Count(l => l == "[Image SvgIconButton]"));
            Assert.Contains("[Button] Add another receipt (disabled)", screen);
        }

        [Fact]
        public void ReviewAsksBankingHcsaAndSignatureThenConfirmationStartsAgain() => _backend.RestoringJdoe(() =>
        {
            // With empty banking, the review page offers direct deposit. Saving the banking form
            // there stores the new account number and shows the masked values on the review page.
            Jdoe.Summary.BankingInformation = new Data.Models.BankingInformation { AccountNumber = "", BankNumber = "", BankTransitNumber = "" };
            using var phone = new Phone(_backend);
            Start(phone);
            phone.Do("tap Drug");
            phone.Do($"photo {Receipt(phone, "r")}");
            phone.Do("tap Upload image");
            phone.Do("answer Camera");
            phone.Do("back");
            var screen = phone.Do("tap Next");
            Assert.Contains("No banking is on file. Set up direct deposit?", screen);
            Assert.Contains("Pay unpaid amounts from your HCSA?", screen);
            Assert.Contains("[Tap] Direct deposit | Edit | Transit | Institution | Account", phone.Do("tap Yes"));
            Assert.Contains("== UpdateBankingView", phone.Do("tap Direct deposit"));
            phone.Do("type passwordEntry = Password1");
            phone.Do("type transit = 54321");
            phone.Do("type institution = 004");
            phone.Do("type account = 7654321");
            screen = phone.Do("tap Save");
            Assert.Contains("[Tap] Direct deposit | Edit | Transit | ***21 | Institution | **04 | Account | *****321", screen);
            Assert.Equal("7654321", Jdoe.Summary.BankingInformation.AccountNumber);
            // Answers No to the HCSA question. Submit stays disabled until cert is ticked, and
            // Read more opens the certificate page, with back leaving the box unticked.
            phone.Do("tap No");
            Assert.False(Enabled(phone.Screen, "[Button nextButton]"));
            Assert.Contains("== CertificateAndAuthorization", phone.Do("tap Read more"));
            screen = phone.Do("back");
            Assert.Contains("[Checkbox cert] [ ]", screen);
            Assert.False(Enabled(screen, "[Button nextButton] Submit"));
            screen = phone.Do("tap cert");
            Assert.Contains("[Checkbox cert] [x]", screen);
            Assert.True(Enabled(screen, "[Button nextButton] Submit"));

            screen = phone.Do("tap Submit");
            // The confirmation names the claimant and offers no email confirmation. New claim
            // starts again at the claim type page.
            Assert.Contains("Your claim was received and is pending review.", screen);
            Assert.Contains("[Label] Jane Doe", screen);
            Assert.DoesNotContain("Email confirmation", screen);
            Assert.Contains("== ClaimTypeSelectionView", phone.Do("tap New claim"));
        });
    }
}
