using Xunit;

namespace QuanoLin.Tests
{
    // Job 1: the first start shows onboarding, then the login page; later starts go straight to the login page.
    [Collection("app")]
    public class StartTests
    {
        readonly Backend _backend;

        public StartTests(Backend backend) => _backend = backend;

        [Fact]
        public void FirstStartOnboardsThenLaterStartsShowLogin()
        {
            using var phone = new Phone(_backend);
            Assert.Contains("== OnboardingInitialView", phone.Screen);

            Assert.Contains("== OnboardingView", phone.Do("tap Continue to guide"));
            Assert.Contains("== LoginView", phone.Do("tap Get started"));

            phone.Restart();
            Assert.Contains("== LoginView", phone.Screen);
        }

        [Fact]
        public void LoginPageShowsItsTextsEntriesAndButtons()
        {
            using var phone = new Phone(_backend);
            var screen = phone.Do("tap Get started");

            Assert.Contains("== LoginView", screen);
            Assert.Contains("[Entry usernameEntry] Username:", screen);
            Assert.Contains("[Entry passwordEntry] Password:", screen);
            Assert.Contains("[Checkbox check] [ ]", screen);
            Assert.Contains("[Button] Login", screen);
            Assert.Contains("Forgot password?", screen);
            Assert.Contains("Contact us", screen);
        }
    }
}
