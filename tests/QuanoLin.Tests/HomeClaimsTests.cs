using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using QuanoLin.Api;
using QuanoLin.Data.Models;
using QuanoLin.Mobile;
using QuanoLin.Mobile.ViewModels.Claims;
using SymeFen.Mobile.Core.Manager;
using Xunit;

namespace QuanoLin.Tests
{
    // Jobs 8 to 14: the Home tab and the Claims tab, signed in as jdoe (25 claims), against the API stand-in.
    [Collection("app")]
    public class HomeClaimsTests
    {
        /// <summary>
        /// The single Backend shared by the "app" collection.
        /// </summary>
        readonly Backend _backend;

        public HomeClaimsTests(Backend backend) => _backend = backend;

        /// <summary>
        /// Counts lines that begin with "[Row]", using a multiline regex.
        /// </summary>
        static int Rows(string screen) => Regex.Matches(screen, @"^\[Row\]", RegexOptions.Multiline).Count;

        /// <summary>
        /// Signs in as the default jdoe and opens the Claims tab; the caller owns the returned
        /// phone and must dispose it.
        /// </summary>
        Phone Claims(out string screen)
        {
            var phone = new Phone(_backend).SignIn();
            screen = phone.Do("tab Claims");
            Assert.Contains("== ClaimsHomeView", screen);
            return phone;
        }

        // Job 8: greeting, benefits paid, pension and HCSA tiles (each opens its Coverage tab), pull-to-refresh reloads the summary.
        [Fact]
        public void HomeShowsTheSummaryAndRefreshesIt()
        {
            using var phone = new Phone(_backend).SignIn();
            var screen = phone.Screen;
            var year = _backend.Server.Store.PlanYear;
            // Expected total: claims that are Approved and were submitted in the store's plan
            // year, each amount passed through Store.Money before summing.
            var paid = _backend.Jdoe.Claims.Where(c => c.ClaimStatusEnum == ClaimStatus.Approved && c.SubmittedDate.Year == year).Sum(c => Store.Money(c.PaidAmount));
            // The greeting depends on the time of day, so any of the three is accepted.
            Assert.Matches(@"\[Label\] Good (morning|afternoon|evening), John\n", screen);
            Assert.Contains($"[Label] Benefit period 1-Jan-{year} to 31-Dec-{year}", screen);
            Assert.Contains(FormattableString.Invariant($"[Label] Total paid ${paid:#,0.00}"), screen);
            Assert.Contains("[Tap] Total pension contributions | $184,250.75", screen);
            Assert.Contains("[Tap] HCSA balance | $812.40", screen);
            Assert.Contains("[Tap] Reversed (2)", screen);

            Assert.Contains("[Label] HCSA summary", phone.Do("tap HCSA balance"));
            // Each tile opens another tab, so Home is reselected before the next tap.
            phone.Do("tab Home");
            Assert.Contains("[Label] Pension summary", phone.Do("tap Total pension contributions"));
            phone.Do("tab Home");

            var summary = _backend.Server.Store.Member("jdoe").Summary;
            // Changed in the store only after the home screen has loaded, so the new name can
            // appear only if pull fetches the summary again.
            summary.FirstName = "Johnny";
            try
            {
                Assert.Matches(@"Good (morning|afternoon|evening), Johnny\n", phone.Do("pull"));
            }
            finally
            {
                // Restored even if the assertion fails, because later tests expect "John".
                summary.FirstName = "John";
            }
        }

        // Job 9: each status lists its claims, a tapped one opens its details; a member with none sees the empty state.
        [Fact]
        public void ClaimActivityListsEachStatus()
        {
            using (var phone = new Phone(_backend).SignIn())
            {
                // The counts match jdoe's data: 15 + 4 + 4 + 2 = 25, every claim.
                foreach (var (status, count) in new[] { ("Approved", 15), ("Pending", 4), ("Rejected", 4), ("Reversed", 2) })
                {
                    var screen = phone.Do($"tap {status} ({count})");
                    Assert.Contains($"== ClaimActivityItemsView: {status} claims", screen);
                    Assert.Equal(count, Rows(screen));
                    phone.Do("back");
                }
                phone.Do("tap Rejected (4)");
                var details = phone.Do("tap W08826017");
                Assert.Contains("== ClaimDetailsView", details);
                Assert.Contains("[Row] Rejected | Service description | Acupuncture Therapy/Treatment", details);
            }
            // useit has no pending claims, so the list shows its empty label and no rows.
            using (var phone = new Phone(_backend).SignIn("useit"))
            {
                var screen = phone.Do("tap Pending (0)");
                Assert.Contains("[Label emptyLabel] You have no pending claims.", screen);
                Assert.Equal(0, Rows(screen));
            }
        }

        // Job 10: the first page comes from the summary, load more fetches the next until none are left, pull starts over.
        [Fact]
        public void ClaimHistoryLoadsMoreAndRefreshes()
        {
            using var phone = Claims(out var screen);
            // The first page holds 20 rows.
            Assert.Equal(20, Rows(screen));
            Assert.Contains("[Row] Jack Doe | Claim number | W08826025 | Benefit | Dental", screen);

            // the app asks for the last three years
            var shown = _backend.Jdoe.Claims.Where(c => c.SubmittedDate >= DateTime.Today.AddDays(-365 * 3)).ToList();
            // One Load more lists every claim in the window; 365 * 3 = 1095 days, so leap days are
            // not added.
            screen = phone.Do("tap Load more");
            Assert.Equal(shown.Count, Rows(screen));
            // The oldest claim in the window must be on screen.
            Assert.Contains(shown.MinBy(c => c.SubmittedDate).ClaimCode, screen);
            Assert.DoesNotContain("Load more", screen);

            // Pull goes back to the first page of 20 rows, and the button returns.
            screen = phone.Do("pull");
            Assert.Equal(20, Rows(screen));
            Assert.Contains("[Button] Load more", screen);
        }

        // Load more also stops on an empty page: here the oldest claims are gone by the time the second page is asked for.
        [Fact]
        public void LoadMoreStopsOnAnEmptyPage()
        {
            using var phone = Claims(out _);
            // The phone loaded its first page before this change, so only the second request sees
            // the shorter list.
            var claims = _backend.Server.Store.Member("jdoe").Claims;
            var saved = claims.ToList();
            // Keeps the 20 newest claims; ToList fixes the set of older claims before RemoveAll
            // starts changing the list.
            claims.RemoveAll(claims.OrderByDescending(c => c.SubmittedDate).Skip(20).ToList().Contains);
            try
            {
                var screen = phone.Do("tap Load more");
                // The second page comes back empty, so the 20 rows stay and the button goes.
                Assert.Equal(20, Rows(screen));
                Assert.DoesNotContain("Load more", screen);
            }
            finally
            {
                // Clear and AddRange refill the same list object the store holds, rather than
                // replacing it.
                claims.Clear();
                claims.AddRange(saved);
            }
        }

        // Job 11: member, benefit and status narrow the list; receipts only; reset; an empty result offers to clear the filter.
        [Fact]
        public void FilterNarrowsTheClaimsAndResets()
        {
            using var phone = Claims(out _);
            phone.Do("tap Filter");
            foreach (var (picker, item) in new[] { ("Member", "Jane Doe"), ("Benefit", "Dental"), ("Status", "Approved") })
            {
                phone.Do($"tap {picker}");
                phone.Do($"tap {item}");
            }
            var screen = phone.Do("tap Apply");
            // Member, benefit and status together leave two claims.
            Assert.Equal(2, Rows(screen));
            Assert.Contains("W08826021", screen);
            Assert.Contains("W08826008", screen);

            // The filter page keeps the member chosen before.
            Assert.Contains("[Tap layout] Member | Jane Doe", phone.Do("tap Filter"));
            screen = phone.Do("tap Reset");
            Assert.Contains("== ClaimsHomeView", screen);
            // Reset clears the filter and goes back to the full first page.
            Assert.Equal(20, Rows(screen));

            phone.Do("tap Filter");
            phone.Do("toggle Checkbox");
            screen = phone.Do("tap Apply");
            Assert.Equal(2, Rows(screen));
            Assert.Contains("W08826024", screen);
            Assert.Contains("W08826020", screen);

            phone.Do("tap Filter");
            phone.Do("tap Status");
            phone.Do("tap Reversed");
            screen = phone.Do("tap Apply");
            // Reversed is added to the receipts-only choice still set from before, and nothing
            // matches both.
            Assert.Contains("[Label] No claims match this filter.", screen);
            Assert.Equal(20, Rows(phone.Do("tap Clear filter")));
        }

        // The filter's date rule: a start date after the end date marks both dates and applies nothing (the pickers' limits
        // keep the phone from getting there, so the page's view model is driven here directly).
        [Theory]
        [InlineData("2-Mar-2026", "1-Mar-2026", false)]
        [InlineData("1-Mar-2026", "1-Mar-2026", true)]
        [InlineData("1-Mar-2026", "", true)]
        public void FilterRejectsAStartDateAfterTheEndDate(string start, string end, bool valid)
        {
            Xamarin.Essentials.StandIn.Device.DataDirectory = Directory.CreateTempSubdirectory("quanolin-filter-test").FullName;
            Xamarin.Forms.StandIn.Platform.Init();
            // Filter criteria are put in the shared ApplicationState singleton, each list holding
            // "All".
            SingletonManager<ApplicationState>.Default.ClaimsFilters = new ClaimsFilterCriteria
            {
                Benefits = new[] { new ClaimsFilter { Label = "All", Id = 0 } }.ToList(),
                Statuses = new[] { "All", "Unknown", "Approved" }.Select((s, i) => new ClaimsFilter { Label = s, Id = i }).ToList(),
                Patient = new[] { new ClaimsFilter { Label = "All", Id = 0 } }.ToList()
            };
            var applied = 0;
            // ApplyCallback counts applies, so an applied filter raises the counter to 1.
            var filter = new ClaimsHomeFilterViewModel { CurrentFilter = new Mobile.Models.ClaimFilterDetails(), ApplyCallback = f => applied++ };
            filter.SelectedStartDate = start;
            // An empty end date counts as valid, as the third case shows.
            filter.SelectedEndDate = end;

            filter.FilterAppliedTappedCommand.Execute(null);

            Assert.Equal(valid ? 1 : 0, applied);
            // On valid input both validations have no message, so ?.Message gives null.
            Assert.Equal(valid ? null : "The start date must be on or before the end date.", filter.SelectedStartDateValidation?.Message);
            Assert.Equal(valid ? null : "The end date must be on or after the start date.", filter.SelectedEndDateValidation?.Message);
            Directory.Delete(Xamarin.Essentials.StandIn.Device.DataDirectory, true);
        }

        // Job 12: the claim's header and lines from the API stand-in, and the EOB opened in the browser.
        [Fact]
        public void ClaimDetailsShowTheLinesAndOpenTheEob()
        {
            using var phone = Claims(out _);
            var screen = phone.Do("tap W08826021");
            Assert.Contains("== ClaimDetailsView", screen);
            // Header labels appear in this order: patient, relationship, benefit.
            Assert.Contains("[Label] Jane Doe\n[Label] Spouse\n[Label] Dental", screen);
            var line = _backend.Jdoe.Claims.Single(c => c.ClaimCode == "W08826021").Lines[0];
            // Dates are formatted with Phone.Day, so they match the app's date format.
            Assert.Contains($"[Row] Approved | Service description | Polishing | Process date | {Phone.Day(line.ProcessedDate)} | Service date | {Phone.Day(line.ServiceDate)} | Submitted amount | $45.00 | Paid | $36.00", screen);
            Assert.Contains("[Row] Approved | Service description | Scaling, 1 Unit", screen);
            Assert.Contains("OPEN https://api.benefits.example/files/eob/W08826021.pdf", phone.Do("tap Explanation of benefits"));
        }

        // Job 13: a line's messages, and the receipts of its claim.
        [Fact]
        public void ClaimLineDetailsShowMessagesAndReceipts()
        {
            using var phone = Claims(out _);
            phone.Do("tap W08826017");
            var screen = phone.Do("tap Acupuncture Therapy/Treatment");
            Assert.Contains("== ClaimLineDetailsView", screen);
            // The rejected line shows its message and no receipt image.
            Assert.Contains("[Label] Duplicate Service", screen);
            Assert.DoesNotContain("[Image]", screen);

            phone.Do("back");
            phone.Do("back");
            phone.Do("tap W08826020");
            // W08826020's line shows the receipt of its claim.
            screen = phone.Do("tap Massage Therapy");
            Assert.Contains("== ClaimLineDetailsView", screen);
            Assert.Contains("[Image] picture", screen);
        }

        // Job 14: a pending claim sent as receipts shows its header and its uploaded pictures.
        [Fact]
        public void PendingUploadedClaimShowsItsReceipts()
        {
            using var phone = Claims(out _);
            var screen = phone.Do("tap W08826024");
            Assert.Contains("== ClaimDetailsReceiptView", screen);
            Assert.Contains("[Label] W08826024\n[Label] John Doe\n[Label] Member\n[Label] Extended Health Care\n[Label] Pending", screen);
            // Two uploaded pictures are expected.
            Assert.Equal(2, Regex.Matches(screen, @"\[Image\] picture").Count);
            Assert.Contains("[Label] Submitted on\n[Label] " + Phone.Day(_backend.Jdoe.Claims.Single(c => c.ClaimCode == "W08826024").SubmittedDate), screen);
        }
    }
}
