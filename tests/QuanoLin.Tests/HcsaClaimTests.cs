using System.Globalization;
using System.Linq;
using QuanoLin.Api;
using Xunit;

namespace QuanoLin.Tests
{
    // Job 43: an HCSA claim for unpaid expenses, one path per HCSA risk method (members useit, cfbalance, cfexpense,
    // used by these tests only), then the balance rules of the HCSA lists.
    [Collection("app")]
    public class HcsaClaimTests
    {
        /// <summary>
        /// The single Backend shared by the "app" collection; members read through its store are
        /// the live objects, so a submit made on the phone shows up in them.
        /// </summary>
        readonly Backend _backend;

        /// <summary>
        /// xUnit passes in the collection's one Backend for each test class instance.
        /// </summary>
        public HcsaClaimTests(Backend backend) => _backend = backend;

        /// <summary>
        /// Single throws if no member, or more than one, has the username.
        /// </summary>
        Account Member(string username) => _backend.Server.Store.Members.Single(m => m.Username == username);

        /// <summary>
        /// Formats an amount as the app shows it, with grouping and two decimals in invariant
        /// culture: 1234.5m gives "$1,234.50".
        /// </summary>
        static string Money(decimal amount) => "$" + amount.ToString("#,0.00", CultureInfo.InvariantCulture);

        /// <summary>
        /// Counts lines that begin with "[Row]"; an indented row is not counted.
        /// </summary>
        static int Rows(string screen) => screen.Split('\n').Count(l => l.StartsWith("[Row]"));

        // From the member's home: the HCSA claim, the claimant and the COB answer, then the list of the member's risk method.
        static string OpenHcsaList(Phone phone, string username, string claimant, string cob = "No")
        {
            phone.SignIn(username);
            phone.Do("tap Submit");
            phone.Do("tap Agree");
            // Fails fast if tapping HCSA does not lead to the claimant page.
            Assert.Contains("== ClaimantSelectionView", phone.Do("tap HCSA"));
            phone.Do($"tap {claimant}");
            phone.Do($"tap {cob}");
            // The screen after nextButton is the member's list view, which the caller checks.
            return phone.Do("tap nextButton");
        }

        // Review, sign and submit; the confirmation lists the HCSA claims, then their lines and reason codes.
        string SubmitAndOpenLines(Phone phone, Account member, string claimCode, string paid)
        {
            phone.Do("tap cert");
            var screen = phone.Do("tap nextButton");
            Assert.Contains("== ClaimConfirmationHcsaView", screen);
            Assert.Contains("Your HCSA claim was processed", screen);
            // Once submitted, the claim code must be gone from the member's unpaid list.
            Assert.DoesNotContain(member.Unpaid.ClaimList, c => c.ClaimCode == claimCode);
            // The stored claim is found by a line whose ServiceCode equals the unpaid claim's
            // code; Single fails if none or several match.
            var stored = member.Claims.Single(c => c.Lines.Any(l => l.ServiceCode == claimCode));
            // Only the first line's HCSA payment is compared, as formatted text, so 27.40m must
            // print as "$27.40".
            Assert.Equal(paid, Money(stored.Lines[0].HealthCareSpendingAccountPaymentAmmount));

            screen = phone.Do("tap container");
            Assert.Contains($"== HcsaConfirmationLinesView", screen);
            Assert.Contains($"Reference number | {stored.ClaimCode} |", screen);
            Assert.Contains($"Paid by HCSA | {paid}", screen);
            // Tapping the stored claim code opens its lines, and Reason returns the screen the
            // caller checks for reason codes.
            screen = phone.Do($"tap {stored.ClaimCode}");
            Assert.Contains("== ClaimConfirmationClaimLinesView", screen);
            return phone.Do("tap Reason");
        }

        [Fact]
        public void UseItOrLoseItLoadsMoreFiltersAndSubmits()
        {
            var member = Member("useit");
            // Funds and the unpaid count are read before any tap, so they are the baseline for
            // every later check.
            var funds = member.Unpaid.CurrentYearPeriod.BenefitPeriodFunds;
            var unpaid = member.Unpaid.ClaimList.Count;
            using var phone = new Phone(_backend);

            var screen = OpenHcsaList(phone, "useit", "Alex Sample");
            Assert.Contains("== UseItLoseItView", screen);
            Assert.Contains("[Label] Current balance\n[Label] " + Money(funds), screen);
            Assert.Contains("Claim number | P07300115 | Benefit type | Drug |", screen);
            Assert.Equal(20, Rows(screen));
            Assert.Equal(unpaid, Rows(phone.Do("tap Load more")));
            // A second Load more leaves the count unchanged and removes the button once every
            // unpaid claim is listed.
            screen = phone.Do("tap Load more");
            Assert.Equal(unpaid, Rows(screen));
            Assert.DoesNotContain("Load more", screen);

            phone.Do("tap P07300112");
            phone.Do("tap Filter");
            phone.Do("pick Member = Maria Example");
            // Filtering to another member drops the selection made above, so "1 selected" must not
            // appear.
            screen = phone.Do("tap Apply");
            Assert.DoesNotContain("1 selected", screen);
            Assert.Equal(member.Unpaid.ClaimList.Count(c => c.PatientName == "Maria Example"), Rows(screen));
            Assert.DoesNotContain("Alex Sample", screen);

            screen = phone.Do("tap P07300115");
            Assert.Contains("1 selected", screen);
            // Selecting P07300115 lowers the shown balance by its 27.40: with funds of 500.00 the
            // label reads $472.60.
            Assert.Contains("[Label] Current balance\n[Label] " + Money(funds - 27.40m), screen);
            Assert.Contains("$27.40", phone.Do("tap nextButton"));

            screen = SubmitAndOpenLines(phone, member, "P07300115", "$27.40");
            Assert.Contains("CC10W | HCSA Amount Paid on this claim is 27.40", screen);
            // The stored current-year funds drop by the same 27.40 once the claim is paid.
            Assert.Equal(funds - 27.40m, member.Unpaid.CurrentYearPeriod.BenefitPeriodFunds);
        }

        [Fact]
        public void CarryForwardBalanceSwitchesPeriodsAndPaysFromThePreviousPeriod()
        {
            var member = Member("cfbalance");
            // Both periods' funds are read before any tap; only the previous one may change.
            var (past, current) = (member.Unpaid.PastYearPeriod.BenefitPeriodFunds, member.Unpaid.CurrentYearPeriod.BenefitPeriodFunds);
            using var phone = new Phone(_backend);

            var screen = OpenHcsaList(phone, "cfbalance", "Dana Test");
            Assert.Contains("== CarryForwardBalanceView", screen);
            Assert.Contains($"Previous balance | {Money(past)}", screen);
            Assert.Contains($"Current balance | {Money(current)}", screen);
            // The previous period is listed first and hides current-period claims; the Current
            // period tab swaps the two.
            Assert.Contains("W00330681", screen);
            Assert.DoesNotContain("P07260418", screen);
            screen = phone.Do("tap Current period");
            Assert.Contains("P07260418", screen);
            Assert.DoesNotContain("W00330681", screen);

            phone.Do("tap Previous period");
            phone.Do("tap W00330681");
            phone.Do("tap Filter");
            phone.Do("tap Apply");
            // An Apply with no changes keeps the selection from the tap above, so this tap clears
            // it and the next one selects it again.
            Assert.DoesNotContain(" selected", phone.Do("tap W00330681"));
            screen = phone.Do("tap W00330681");
            // W00330681 pays 40 from the previous balance: a balance of 100.00 shows as $60.00.
            Assert.Contains($"Previous balance | {Money(past - 40)}", screen);
            Assert.Contains("1 selected", screen);
            Assert.Contains("$40.00", phone.Do("tap nextButton"));

            screen = SubmitAndOpenLines(phone, member, "W00330681", "$40.00");
            Assert.Contains("CC10S |", screen);
            Assert.Equal(past - 40, member.Unpaid.PastYearPeriod.BenefitPeriodFunds);
            // The current period's funds stay the same, because the claim was paid from the
            // previous period.
            Assert.Equal(current, member.Unpaid.CurrentYearPeriod.BenefitPeriodFunds);
        }

        [Fact]
        public void CarryForwardExpenseTakesCobPerClaimAndSubmitsTheRest()
        {
            var member = Member("cfexpense");
            var past = member.Unpaid.PastYearPeriod.BenefitPeriodFunds;
            using var phone = new Phone(_backend);

            Assert.Contains("== CarryForwardExpenseView", OpenHcsaList(phone, "cfexpense", "Sam Placeholder", "Yes"));
            // With COB answered Yes, tapping a claim opens COB entry instead of selecting it.
            var screen = phone.Do("tap P07258324");
            Assert.Contains("== HcsaCobEntryView", screen);
            // 297 equals the claim's unpaid amount, so Save is disabled; the COB amount must be
            // strictly less.
            Assert.Contains("[Button doneButton] Save (disabled)", phone.Do("type cob = 297"));
            Assert.Contains("Enter an amount less than the unpaid amount.", phone.Screen);
            Assert.DoesNotContain("Save (disabled)", phone.Do("type cob = 20"));
            screen = phone.Do("tap doneButton");
            Assert.Contains("== CarryForwardExpenseView", screen);
            Assert.Contains("$297.00 | COB amount | $20.00 | [Edit]", screen);
            // The amount to pay is the unpaid amount less COB: 297.00 - 20.00 = 277.00.
            Assert.Contains("[Label] $277.00", screen);
            Assert.Contains("$277.00", phone.Do("tap nextButton"));

            screen = SubmitAndOpenLines(phone, member, "P07258324", "$277.00");
            Assert.Contains("CC10W | HCSA Amount Paid on this claim is 277.00", screen);
            // Going back from the reason codes shows the line's COB amount.
            Assert.Contains("| COB | $20.00 |", phone.Do("back"));
            // Previous-period funds drop by the 277 paid, not by the full 297.
            Assert.Equal(past - 277, member.Unpaid.PastYearPeriod.BenefitPeriodFunds);
        }

        // Each step taps a row (or a period); "=text" expects an alert with that text, answered OK. Funds are set for the case.
        [Theory]
        [InlineData("useit", "Alex Sample", 0, 50, "P07300112|P07300121=does not cover all|P07300109=No funds are left for claim P07300109", 2)]
        [InlineData("cfbalance", "Dana Test", 5, 0, "W00331568=it is paid in part|W00330568=No funds are left for claim W00330568", 1)]
        [InlineData("cfbalance", "Dana Test", 235, 1487.44, "Current period|P07260418=Previous period funds are still available and pay claim P07260418 first", 1)]
        [InlineData("cfexpense", "Sam Placeholder", 340, 0, "$325.00|$18.40=Previous period funds are still available|Current period|P07258329=No funds are left", 2)]
        public void BalanceRulesWarnAndBlockSelection(string username, string claimant, double past, double current, string steps, int selected)
        {
            // Funds come in as double because attribute arguments cannot be decimal; they are cast
            // before being stored.
            var periods = Member(username).Unpaid;
            // Saved first, so the finally block can put both periods back for later tests.
            var saved = (periods.PastYearPeriod.BenefitPeriodFunds, periods.CurrentYearPeriod.BenefitPeriodFunds);
            (periods.PastYearPeriod.BenefitPeriodFunds, periods.CurrentYearPeriod.BenefitPeriodFunds) = ((decimal)past, (decimal)current);
            // The phone is created inside try, so funds are restored even if sign-in fails.
            try
            {
                using var phone = new Phone(_backend);
                OpenHcsaList(phone, username, claimant);
                // "P07300121=does not cover all" splits into the row and the expected alert text;
                // a step without "=" gives one element.
                foreach (var step in steps.Split('|').Select(s => s.Split('=')))
                {
                    var screen = phone.Do("tap " + step[0]);
                    // A step without alert text must raise no alert.
                    if (step.Length == 1)
                    {
                        Assert.DoesNotContain("ALERT", screen);
                        continue;
                    }
                    Assert.Contains("ALERT", screen);
                    Assert.Contains(step[1], screen);
                    // Each alert must be answered before the next tap.
                    phone.Do("answer OK");
                }
                // The current screen, after the last step, shows how many claims stayed selected.
                Assert.Contains($"{selected} selected", phone.Screen);
            }
            finally
            {
                (periods.PastYearPeriod.BenefitPeriodFunds, periods.CurrentYearPeriod.BenefitPeriodFunds) = saved;
            }
        }
    }
}
