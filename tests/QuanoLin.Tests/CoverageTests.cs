/*
 * Drives the signed-in app through each Coverage screen by sending text commands to a Phone and
 * asserting on the text dump of the screen it returns. Expected dates and amounts are read from
 * the shared Backend's seeded account where the test cannot fix them, so the checks follow the
 * seed data. Every test gets the one Backend through the xUnit "app" collection, so these tests
 * run one after another rather than in parallel. The Coverage helper signs in and opens the tab
 * first, and each test disposes its Phone through using.
 */
using System.IO;
using Xunit;

namespace QuanoLin.Tests
{
    // Jobs 15 to 20: the Coverage tab (Summary | Benefits | HCSA | Pension), signed in, against the API stand-in.
    [Collection("app")]
    public class CoverageTests
    {
        /// <summary>
        /// Shared server fixture, injected by the collection. Tests read the seeded member data
        /// from it to build the expected screen text.
        /// </summary>
        readonly Backend _backend;

        public CoverageTests(Backend backend) => _backend = backend;

        /// <summary>
        /// Signs in as the given user and switches to the Coverage tab. It fails at once if the
        /// tab's home view does not appear, so every caller starts from the Coverage home screen.
        /// </summary>
        Phone Coverage(string username = "jdoe")
        {
            var phone = new Phone(_backend).SignIn(username);
            Assert.Contains("== CoverageHomeView", phone.Do("tab Coverage"));
            return phone;
        }

        // Job 15: the member summary, the dependents, and a dependent's photo taken, deleted, chosen through his row (stored on the device).
        [Fact]
        public void MemberSummaryAndDependentPhotos()
        {
            using var phone = Coverage();
            // Screen gives the current dump without performing an action, unlike Do, which acts
            // and then returns the new dump.
            var screen = phone.Screen;
            Assert.Contains("[Label] John Michael Doe", screen);
            // A caption and its value sit on consecutive label lines, so the newline in the
            // expected text checks that the value is directly under its caption.
            Assert.Contains("[Label] Certificate number\n[Label] 10339", screen);
            Assert.Contains("[Label] Account number\n[Label] *****123", screen);

            screen = phone.Do("tap View dependents");
            Assert.Contains("== DependentsView", screen);
            Assert.Contains("[Row] Jane Doe | Active | Relationship | Spouse | Birth date | 2-Aug-1963", screen);
            Assert.Contains("[Row] Jack Doe | Active | Relationship | Child", screen);

            // The dependent ids come from the server store, so the expected photo path follows
            // whatever ids are seeded. Index 1 is the second dependent, whose row is tapped below.
            var dependents = _backend.Server.Store.Member("jdoe").Summary.Dependents;
            var stored = Path.Combine(phone.DataDirectory, $"profile_{dependents[1].DepId}.jpg");
            var photo = Path.Combine(phone.DataDirectory, "photo.png");
            // A three-byte file serves as the picture the device hands back. Its bytes are
            // compared with the stored copy later.
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });

            Assert.Contains("SHEET Dependent photo:  [Take a photo] [Choose a photo] [Delete the photo]", phone.Do("tap Jack Doe / SvgImage"));
            // No photo has been queued yet, so answering Take a photo stores nothing, as the next
            // assertion shows.
            phone.Do("answer Take a photo");
            Assert.False(File.Exists(stored));
            // Queues the file as the result of the next camera or gallery request. The sheet must
            // then be opened and answered again.
            phone.Do("photo " + photo);
            phone.Do("tap Jack Doe / SvgImage");
            screen = phone.Do("answer Take a photo");
            // The first dependent's row still shows the SvgImage placeholder while the tapped row
            // now shows a picture, so the photo landed only on the row that was tapped.
            Assert.Contains("| 2-Aug-1963 | [SvgImage]\n[Row] Jack Doe | Active | Relationship | Child | Birth date | 9-Apr-2006 | [picture]", screen);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(stored));
            // Only the tapped dependent gets a profile file, and the other id has none.
            Assert.False(File.Exists(Path.Combine(phone.DataDirectory, $"profile_{dependents[0].DepId}.jpg")));
            // Once a photo exists, the row's image becomes a picture element, so the tap target
            // changes from SvgImage to picture.
            phone.Do("tap Jack Doe / picture");
            phone.Do("answer Delete the photo");
            Assert.False(File.Exists(stored));
            phone.Do("photo " + photo);
            phone.Do("tap Jack Doe / SvgImage");
            // Choosing a photo returns straight to the dependents list, and the queued file is
            // stored again.
            Assert.Contains("== DependentsView", phone.Do("answer Choose a photo"));
            Assert.True(File.Exists(stored));
        }

        // Job 16: the benefits of the member, then of a dependent chosen in the picker.
        [Fact]
        public void BenefitsPerPerson()
        {
            using var phone = Coverage();
            // The Benefits screen starts on the member, and the checks below are rows for the
            // member's own benefits.
            var screen = phone.Do("tap Benefits");
            Assert.Contains("[Tap layout] Member | John Michael Doe", screen);
            Assert.Contains("[Row] Dental | Status | Active | Expiry date | 31-Dec-9999", screen);
            Assert.Contains("[Row] Drug | Status | Active", screen);
            Assert.Contains("[Row] Extended Health Care | Status | Active", screen);

            // Switching the person in the picker changes the rows: the same Drug benefit reads
            // Waived for the dependent.
            screen = phone.Do("pick layout = Jane");
            Assert.Contains("[Tap layout] Member | Jane  Doe", screen);
            Assert.Contains("[Row] Drug | Status | Waived", screen);
        }

        // Job 17: a benefit's details and its four sub-screens; a button shows only where its data exists.
        [Fact]
        public void BenefitDetailsAndMaximums()
        {
            using var phone = Coverage();
            var jdoe = _backend.Jdoe;
            // The dates are taken from the seeded account (first benefit, first coverage, second
            // history entry) and formatted with Phone.Day, so the test matches the screen's date
            // format without fixed dates.
            var history = jdoe.Benefits[0].MemberBenefitCoverage[0].BenefitHistory[1];
            // The first dollar maximum and second unit maximum under details key 101 are the
            // entries the two maximum screens are checked against.
            var (dollars, units) = (jdoe.BenefitDetails[101].DollarMaximumList[0], jdoe.BenefitDetails[101].UnitMaximumList[1]);
            phone.Do("tap Benefits");
            var screen = phone.Do("tap Dental");
            Assert.Contains("== BenefitDetailsView", screen);
            Assert.Contains("[Label] Dental\n[Label] Status\n[Label] Active", screen);

            // Each sub-screen is opened and then left with back, so the next tap starts again from
            // the Dental details.
            Assert.Contains("[Row] • Basic services: 80%", phone.Do("tap Co-insurance"));
            phone.Do("back");
            Assert.Contains($"[Row] Status | Active | Effective date | {Phone.Day(history.BenefitEffectiveDate)} | Expiry date | {Phone.Day(history.BenefitExpiryDate)}", phone.Do("tap Coverage history"));
            phone.Do("back");
            screen = phone.Do("tap Dollar maximum");
            Assert.Contains($"[Row] Basic and major dental | Period | {Phone.Day(dollars.StartPeriodDate)} to {Phone.Day(dollars.EndPeriodDate)} | Available: $1,587.20 | Used: $412.80", screen);
            phone.Do("back");
            Assert.Contains($"[Row] Scaling units | Period | {Phone.Day(units.StartPeriodDate)} to {Phone.Day(units.EndPeriodDate)} | Available: 7 | Used: 1", phone.Do("tap Unit maximum"));
            phone.Do("back");

            // Leaves the Dental details for the benefits list so another benefit can be opened.
            phone.Do("back");
            // Drug has no unit maximum data, so its button is left out.
            Assert.DoesNotContain("Unit maximum", phone.Do("tap Drug"));
            phone.Do("back");
            screen = phone.Do("tap Extended Health Care");
            // Extended Health Care shows the reverse: it has a unit maximum but no coverage
            // history button.
            Assert.Contains("[Tap] Unit maximum", screen);
            Assert.DoesNotContain("Coverage history", screen);
        }

        // Job 18: the HCSA balance of each benefit period, also reached from the Home tile.
        [Fact]
        public void HcsaBalancePerPeriod()
        {
            // Signs in without the Coverage helper because this path starts on Home, where tapping
            // the HCSA tile's amount opens the Coverage tab directly.
            using var phone = new Phone(_backend).SignIn();
            var screen = phone.Do("tap $812.40");
            Assert.Contains("== CoverageHomeView", screen);
            Assert.Contains("[Tap layout] Benefit period | Current benefit period", screen);
            Assert.Contains("[Label availableAmount] $812.40", screen);
            Assert.Contains("[Label spentAmount] $337.60", screen);
            // The figures agree: $812.40 available plus $337.60 spent is $1,150.00, the $1,000.00
            // allocation plus $150.00 carried forward.
            Assert.Contains("[Label] Allocation amount\n[Label] $1,000.00\n[Label] Carried forward balance\n[Label] $150.00", screen);

            // In the previous period, $150.00 available plus $850.00 spent makes $1,000.00. The
            // $150.00 left there matches the carried forward balance shown for the current period.
            screen = phone.Do("pick layout = Previous");
            Assert.Contains("[Label availableAmount] $150.00", screen);
            Assert.Contains("[Label spentAmount] $850.00", screen);
        }

        // Job 19: the HCSA claims of the period, into a claim's details.
        [Fact]
        public void HcsaClaimsHistoryIntoClaimDetails()
        {
            using var phone = Coverage();
            phone.Do("tap HCSA");
            var screen = phone.Do("tap View claims history");
            Assert.Contains("== ClaimsHistoryView", screen);
            // The expected dates come from the first HCSA period's first claim and are formatted
            // like the screen.
            var claim = _backend.Jdoe.Hcsa[0].ClaimsHistory[0];
            Assert.Contains($"[Row] Claim number | W08826016 | Processed date | {Phone.Day(claim.ProcessedDate)} | Date of service | {Phone.Day(claim.DateOfService)} | Status | Approved | Amount paid | $230.00", screen);
            // The other claims of the period are only checked by claim number.
            Assert.Contains("W08826014", screen);
            Assert.Contains("W08826012", screen);

            screen = phone.Do("tap W08826016");
            Assert.Contains("== ClaimDetailsView", screen);
            Assert.Contains("[Label] W08826016", screen);
            Assert.Contains("Massage Therapy", screen);
            // A pull-to-refresh on the details screen still shows the same claim.
            Assert.Contains("Massage Therapy", phone.Do("pull"));
        }

        // Job 20: the pension summary, beneficiaries, legal terms, the calculator and the statements (opened: ResourcesTests).
        [Fact]
        public void PensionSummaryAndItsPages()
        {
            using var phone = Coverage();
            var screen = phone.Do("tap Pension");
            Assert.Contains("[Label] Spouse information\n[Label] Jane Doe", screen);
            Assert.Contains("[Label] $184,250.75", screen);
            Assert.Contains("[Label] 38,420", screen);

            // Each pension sub-page is opened and left with back before the next is tapped.
            screen = phone.Do("tap View beneficiaries");
            Assert.Contains("[Row] Jane Doe | Relationship | Spouse | Birthdate | 2-Aug-1963 | Split | 60%", screen);
            Assert.Contains("Jack Doe", screen);
            phone.Do("back");
            Assert.Contains("Pension figures are estimates", phone.Do("tap Pension legal terms"));
            phone.Do("back");
            // The calculator is not an in-app view. The dump shows an OPEN line with the address
            // the app hands off.
            Assert.Contains("OPEN https://calculator.pensionplan.example/PensionCalculator/Start/Welcome/", phone.Do("tap Pension calculator"));

            // Annual statements are listed newest first.
            Assert.Contains("[Row] 2025 pension statement\n[Row] 2024 pension statement", phone.Do("tap View annual statements"));
        }

        // Each Coverage tab shows only when the member has it: this member has no benefits and no pension.
        [Fact]
        public void TabsShowOnlyWhatTheMemberHas()
        {
            // The useit account has a summary and HCSA but neither benefits nor pension.
            using var phone = Coverage("useit");
            var screen = phone.Screen;
            // The buttons are checked in order, and the member's name follows directly under the
            // last visible tab button.
            Assert.Contains("[Tap summaryButton] Summary\n[Tap hcsaButton] HCSA\n[Label] Alex  Sample", screen);
            Assert.DoesNotContain("benefitsButton", screen);
            Assert.DoesNotContain("pensionButton", screen);
        }
    }
}
