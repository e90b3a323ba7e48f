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

            // The restart checks that finishing onboarding is remembered across starts, so a
            // second launch must skip straight to the login page.
            phone.Restart();
            Assert.Contains("== LoginView", phone.Screen);
        }
    }
}
