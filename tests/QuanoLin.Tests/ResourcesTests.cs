using System.Collections.Generic;
using System.IO;
using QuanoLin.Data.Models.Member;
using Xunit;

namespace QuanoLin.Tests
{
    // Jobs 21 to 26: the Resources tab, signed in as jdoe, against the API stand-in.
    [Collection("app")]
    public class ResourcesTests
    {
        readonly Backend _backend;

        public ResourcesTests(Backend backend) => _backend = backend;

        Phone Resources()
        {
            // Each test gets a new phone with its own storage and a fresh sign-in, so tests don't
            // depend on each other's navigation.
            var phone = new Phone(_backend).SignIn();
            Assert.Contains("== ResourcesHomeView", phone.Do("tab Resources"));
            return phone;
        }

        // Job 21: the card shows the plan, numbers, carrier codes, covered people and help lines from the API stand-in, and a website link.
        [Fact]
        public void BenefitCardShowsTheMembersCard()
        {
            using var phone = Resources();
            var screen = phone.Do("tap Benefit card");

            Assert.Contains("== BenefitCardView", screen);
            Assert.Contains("Example Benefit Trust - Sample Group Plan", screen);
            Assert.Contains("[Label] 165578", screen);
            Assert.Contains("Drug 610591", screen);
            Assert.Contains("Dental 44", screen);
            Assert.Contains("Jane Doe", screen);
            Assert.Contains("Emergency out-of-province travel", screen);
            Assert.Contains("Member help line: 1-800-555-0199", screen);
            Assert.Contains("OPEN http://www.quanolin.com/", phone.Do("tap www.quanolin.com"));
        }

        // Job 22: grouped list, search, a tapped form downloaded from the API stand-in and shared; a drug without a form does
        // nothing; an empty list says so and goes back.
        [Fact]
        public void PriorAuthorizationsAreListedSearchedDownloadedAndShared()
        {
            using var phone = Resources();
            var screen = phone.Do("tap Prior authorization");
            Assert.Contains("== PriorAuthView", screen);
            // The exact text pins the group headers, the order of rows within a group and which
            // rows carry the email button.
            Assert.Contains("[Group] E\n  [Row] Enbrel | [emailButton]\n  [Row] Eliquis | [emailButton]\n[Group] H\n  [Row] Humira", screen);

            // The search matches anywhere in the name: "rel" keeps Enbrel and also Xarelto, and
            // drops Humira.
            screen = phone.Do("type search = rel");
            Assert.Contains("[Row] Enbrel", screen);
            Assert.Contains("[Row] Xarelto", screen);
            Assert.DoesNotContain("Humira", screen);

            // The form is written to the phone's cache under the drug name in lower case. Reading
            // it back proves the downloaded bytes came from the server.
            var file = Path.Combine(phone.DataDirectory, "cache", "enbrel_prior_authorization.pdf");
            Assert.Contains($"SHARE {file} title=Prior authorization - Enbrel", phone.Do("tap Enbrel"));
            Assert.Contains("priorauth: enbrel", File.ReadAllText(file));
            phone.Do("type search = bot");
            // Botox has no form, so tapping it must not share anything.
            Assert.DoesNotContain("SHARE", phone.Do("tap Botox"));

            var member = _backend.Server.Store.Member("jdoe");
            // The store's list is swapped for an empty one rather than cleared, so the finally can
            // put the same list back even if an assert fails.
            var saved = member.PriorAuths;
            member.PriorAuths = new List<MemberPriorAuth>();
            try
            {
                // Going back and opening the page again makes the app fetch the list afresh, so it
                // sees the empty one.
                phone.Do("back");
                Assert.Contains("ALERT Information: No prior authorization forms are available.", phone.Do("tap Prior authorization"));
                Assert.Contains("== ResourcesHomeView", phone.Do("answer OK"));
            }
            finally
            {
                member.PriorAuths = saved;
            }
        }

        // Job 23: no file gives the "not found" alert, one file opens in the browser, several open a list.
        [Fact]
        public void PlanDocumentsOpenByHowManyFilesThereAre()
        {
            using var phone = Resources();
            // The three cases depend on how many files a document kind has: none gives an alert,
            // one opens directly, several open a list.
            Assert.Contains("ALERT Information: No document of this kind was found.", phone.Do("tap Other documents"));
            phone.Do("answer OK");

            Assert.Contains("OPEN https://api.benefits-portal.example/files/resources/plan-booklet.pdf", phone.Do("tap Plan booklet"));

            var screen = phone.Do("tap Generic documents");
            Assert.Contains("== ResourceFilesListView: Generic documents", screen);
            Assert.Contains("[Row] Privacy Notice\n[Row] Plan Changes Bulletin\n[Row] Direct Deposit Form", screen);
            Assert.Contains("OPEN https://api.benefitsportal.example/files/resources/direct-deposit.pdf", phone.Do("tap Direct Deposit Form"));
        }

        // Job 24: the pension's annual statements, each opening in the browser.
        [Fact]
        public void PensionStatementsOpenFromResources()
        {
            using var phone = Resources();
            var screen = phone.Do("tap Pension statements");

            Assert.Contains("== PensionStatementsView", screen);
            // Statements are listed newest first.
            Assert.Contains("[Row] 2025 pension statement\n[Row] 2024 pension statement\n[Row] 2023 pension statement", screen);
            // Tapping a middle row checks that each row opens its own file, not the first one's.
            Assert.Contains("OPEN https://api.benefits.example/files/statements/pension-2024.pdf", phone.Do("tap 2024 pension statement"));
        }

        // Job 25: the guide opens as a modal page whose button goes back to Resources.
        [Fact]
        public void GettingStartedReplaysTheGuide()
        {
            using var phone = Resources();
            var screen = phone.Do("tap Getting started");

            Assert.Contains("== OnboardingView", screen);
            Assert.Contains("Your plan in your pocket", screen);
            Assert.Contains("== ResourcesHomeView", phone.Do("tap Go back"));
        }

        // Job 26: the FAQ from the API stand-in, filtered by the search box; an item shows its answer.
        [Fact]
        public void FaqIsSearchedAndRead()
        {
            using var phone = Resources();
            var screen = phone.Do("tap FAQ");
            Assert.Contains("== FaqItemsView: FAQ", screen);
            Assert.Contains("[Row] How do I submit a claim?", screen);

            screen = phone.Do("type search = card");
            Assert.Contains("[Row] Where can I find my benefit card?", screen);
            Assert.DoesNotContain("How do I submit a claim?", screen);

            screen = phone.Do("tap Where can I find my benefit card?");
            Assert.Contains("== FaqItemView", screen);
            Assert.Contains("Open the Resources tab and tap Benefit card", screen);
        }
    }
}
