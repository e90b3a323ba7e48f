/*
 * Runs the sign-in flows on new Phone instances against the shared Backend: login, first-time
 * terms, account activation, password reset, session expiry with retry, the contact page and
 * logout. LogIn fills the two fields, taps Login and waits for a named view. Prefs reads the
 * phone's preferences.json so tests can check what the app saved. Phone.Restart shows what
 * survives a new start. Tests that change a member or the token lifetime in the Store undo it in
 * finally blocks, because the Backend is shared across the collection.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace QuanoLin.Tests
{
    // Jobs 2 to 7 and 36: log in, activate, accept the terms, reset a password, sign in again, contact us, log out.
    [Collection("app")]
    public class SignInTests
    {
        readonly Backend _backend;

        public SignInTests(Backend backend) => _backend = backend;

        /// <summary>
        /// Reads the file again on every call, so each use sees what the app has saved up to that
        /// point.
        /// </summary>
        static string Prefs(Phone phone) => File.ReadAllText(Path.Combine(phone.DataDirectory, "preferences.json"));

        /// <summary>
        /// Returns the screen found by waiting for the header of the view named by next. Callers
        /// use it to reach the terms, home or activation view after a login.
        /// </summary>
        static string LogIn(Phone phone, string username, string password, string next)
        {
            phone.Do($"type usernameEntry = {username}");
            phone.Do($"type passwordEntry = {password}");
            phone.Do("tap Login");
            return phone.Do($"wait == {next} 20");
        }

        [Fact]
        public void LogInShowsTermsOnceThenHomeAndKeepsTheSessionUntilItExpires()
        {
            var store = _backend.Server.Store;
            using var phone = new Phone(_backend);
            phone.Do("tap Get started");
            // jdoe's first login lands on the terms page, whose Done button stays disabled until
            // the box is ticked.
            Assert.Contains("[Button doneBtn] Done (disabled)", LogIn(phone, "jdoe", "Password1", "AcceptTermsView"));
            phone.Do("tap I accept the terms of use");
            phone.Do("tap doneBtn");
            // Waits for the member's first name from the Store to appear, so the home screen has
            // loaded the member's data before the checks.
            Assert.Contains("== HomeView", phone.Do($"wait {store.Member("jdoe").Summary.FirstName} 20"));
            // After the terms are accepted, both the token and the serialized application state
            // are in preferences.json; the restart that follows shows home without a new login.
            Assert.Contains("access_token", Prefs(phone));
            Assert.Contains("\"ApplicationState\": \"{", Prefs(phone));

            phone.Restart();
            Assert.Contains("== HomeView", phone.Screen);

            // The same user again: no terms. A session that has expired sends the next start to the login page.
            phone.Do("tab Settings");
            // The lifetime is set before logging in so that the token issued by this login gets
            // five seconds. The finally block restores one hour so that later logins in the
            // collection get normal tokens.
            phone.Do("tap Logout");
            store.TokenLifetime = TimeSpan.FromSeconds(5);
            try
            {
                Assert.Contains("== HomeView", LogIn(phone, "jdoe", "Password1", "HomeView"));
            }
            finally
            {
                store.TokenLifetime = TimeSpan.FromHours(1);
            }
            // Waiting the full five seconds lets that token expire before the restart.
            Thread.Sleep(5000);
            phone.Restart();
            Assert.Contains("== LoginView", phone.Screen);
        }

        [Fact]
        public void LogInRejectsMissingOrWrongInputAndRemembersTheUsername()
        {
            using var phone = new Phone(_backend);
            phone.Do("tap Get started");
            // An empty form shows both messages. With only a username typed, only the password
            // message is left.
            var screen = phone.Do("tap Login");
            Assert.Contains("Please enter your username.", screen);
            Assert.Contains("Please enter your password.", screen);

            phone.Do("type usernameEntry = jdoe");
            screen = phone.Do("tap Login");
            Assert.DoesNotContain("Please enter your username.", screen);
            Assert.Contains("Please enter your password.", screen);

            // Ticks the box next to the username. After the restart below, both the username and
            // the ticked box are shown again.
            phone.Do("tap check");
            phone.Do("type passwordEntry = Wrong1234");
            // A wrong password reaches the server, and its message is shown in errorControl.
            Assert.Contains("[Tap errorControl] The username or password is incorrect.", phone.Do("tap Login"));

            phone.Restart();
            Assert.Contains("[Entry usernameEntry] Username: jdoe", phone.Screen);
            Assert.Contains("[Checkbox check] [x]", phone.Screen);
        }

        [Fact]
        public void ActivationSetsPasswordEmailAndQuestionThenSignsIn()
        {
            // Keeps the member's email so that the finally block can restore it. That block also
            // sets the member back to inactive, with the temporary password and no security
            // question or answer, leaving newmember ready for the next activation test.
            var m = _backend.Server.Store.Member("newmember");
            var email = m.Summary.Email;
            using var phone = new Phone(_backend);
            try
            {
                phone.Do("tap Get started");
                // The temporary password signs in to activation, which opens on its terms page
                // with no Back button.
                var screen = LogIn(phone, "newmember", "Temp1234", "ActivationView");
                Assert.Contains("== ActivationView: Terms and conditions", screen);
                Assert.DoesNotContain("[Button] Back", screen);
                // Order of the steps: agree, set the new password, set and confirm the email, pick
                // a question from the list opened by tapping layout and answer it, then agree to
                // the conditions of use.
                phone.Do("tap I agree");
                phone.Do("type passwordEntry = Temp1234");
                phone.Do("type newPasswordEntry = Newpass12");
                phone.Do("type confirmPasswordEntry = Newpass12");
                phone.Do("tap Next");
                phone.Do("type emailEntry = maria@mail.com");
                phone.Do("type emailConfirmEntry = maria@mail.com");
                phone.Do("tap Next");
                phone.Do("tap layout");
                phone.Do("tap In what city were you born?");
                phone.Do("type securityQuestionAnswer = Halifax");
                Assert.Contains("== ActivationView: Conditions of use", phone.Do("tap Next"));
                Assert.Contains("Your account is activated.", phone.Do("tap I agree"));
                // The Store now holds the new password, email and answer, and the member is
                // active.
                Assert.True(m.Active);
                Assert.Equal(("Newpass12", "maria@mail.com", "Halifax"), (m.Password, m.Summary.Email, m.SecurityAnswer));

                phone.Do("tap Done");
                Assert.Contains("== HomeView", phone.Do("wait HomeView 20"));
            }
            finally
            {
                (m.Active, m.Password, m.TemporaryPassword, m.Summary.Email, m.SecurityQuestion, m.SecurityAnswer) = (false, null, "Temp1234", email, null, null);
            }
        }

        [Fact]
        public void ActivationRejectsEachInvalidEntry()
        {
            using var phone = new Phone(_backend);
            phone.Do("tap Get started");
            LogIn(phone, "newmember", "Temp1234", "ActivationView");
            phone.Do("tap I agree");

            // Each check runs as the field is typed, so the screen returned by each type command
            // is checked directly.
            Assert.Contains("Please enter your temporary password.", phone.Do("type passwordEntry = Temp9999"));
            phone.Do("type passwordEntry = Temp1234");
            // Short1 has 6 characters and Sixteen-chars-12 has 16, both outside 8 to 15; Newpass12
            // has 9 and passes.
            Assert.Contains("The password must be 8 to 15 characters.", phone.Do("type newPasswordEntry = Short1"));
            Assert.Contains("The password must be 8 to 15 characters.", phone.Do("type newPasswordEntry = Sixteen-chars-12"));
            phone.Do("type newPasswordEntry = Newpass12");
            // A mismatched confirmation shows its message and keeps Next disabled; the matching
            // one enables it.
            var screen = phone.Do("type confirmPasswordEntry = Newpass13");
            Assert.Contains("The passwords do not match.", screen);
            Assert.Contains("[Button] Next (disabled)", screen);
            Assert.DoesNotContain("(disabled)", phone.Do("type confirmPasswordEntry = Newpass12"));

            phone.Do("tap Next");
            // An address with no dot after the @ is rejected, and one ending in a four-letter
            // domain is accepted; the confirmation must then match the first field.
            Assert.Contains("Please enter a valid email address.", phone.Do("type emailEntry = maria@mail"));
            Assert.DoesNotContain("Please enter a valid email address.", phone.Do("type emailEntry = maria@mail.info"));
            phone.Do("type emailEntry = maria@mail.com");
            screen = phone.Do("type emailConfirmEntry = maria@mail.ca");
            Assert.Contains("The email addresses do not match.", screen);
            Assert.Contains("[Button] Next (disabled)", screen);
            phone.Do("type emailConfirmEntry = maria@mail.com");

            phone.Do("tap Next");
            phone.Do("tap layout");
            // Picking a question without typing an answer keeps Next disabled, and the member
            // stays inactive because nothing was submitted.
            screen = phone.Do("tap In what city were you born?");
            Assert.Contains("Please enter an answer.", screen);
            Assert.Contains("[Button] Next (disabled)", screen);
            Assert.False(_backend.Server.Store.Member("newmember").Active);
        }

        [Fact]
        public void TermsNeedAcceptingAndCancelGoesBackToLogin()
        {
            using var phone = new Phone(_backend);
            phone.Do("tap Get started");
            LogIn(phone, "jdoe", "Password1", "AcceptTermsView");
            // Tapping the disabled Done leaves the terms page as it was; Cancel goes back to the
            // login page.
            Assert.Contains("[Button doneBtn] Done (disabled)", phone.Do("tap doneBtn"));
            Assert.Contains("== LoginView", phone.Do("tap cancelBtn"));

            // Login is tapped without retyping, so the earlier values are used and the terms come
            // back. The two screens are joined so that the header is found whether it appears at
            // once or only after waiting.
            Assert.Contains("== AcceptTermsView", phone.Do("tap Login") + phone.Do("wait AcceptTermsView 20"));
            // Ticking the box enables Done.
            Assert.DoesNotContain("(disabled)", phone.Do("tap I accept the terms of use"));
            phone.Do("tap doneBtn");
            Assert.Contains("== HomeView", phone.Do("wait HomeView 20"));
        }

        [Fact]
        public void ForgotPasswordAsksTheQuestionAndResetsOnTheRightAnswer()
        {
            // The finally block sets the member back to active with no temporary password, which
            // undoes the reset.
            var m = _backend.Server.Store.Member("jdoe");
            using var phone = new Phone(_backend);
            try
            {
                phone.Do("tap Get started");
                phone.Do("tap Forgot password?");
                // An unknown username is refused; jdoe gets the security question held for it in
                // the Store.
                phone.Do("type Username = nobody");
                Assert.Contains("No active account has this username.", phone.Do("tap Next"));
                phone.Do("type Username = jdoe");
                Assert.Contains("What was the name of your first pet?", phone.Do("tap Next"));
                phone.Do("type Answer = Max");
                // A wrong answer leaves the account active.
                Assert.Contains("The answer to the security question is incorrect.", phone.Do("tap Done"));
                Assert.True(m.Active);

                // The right answer resets the password. The account becomes inactive, and the last
                // Outbox message carries the new temporary password, which then signs in to the
                // activation view.
                phone.Do("type Answer = Rex");
                Assert.Contains("Password reset", phone.Do("tap Done"));
                Assert.Contains("== LoginView", phone.Do("answer OK"));
                Assert.False(m.Active);
                Assert.Contains("Your temporary password is " + m.TemporaryPassword, _backend.Server.Store.Outbox[^1]);
                Assert.Contains("== ActivationView", LogIn(phone, "jdoe", m.TemporaryPassword, "ActivationView"));
            }
            finally
            {
                (m.Active, m.TemporaryPassword) = (true, null);
            }
        }

        [Fact]
        public void ExpiredSessionOpensSignInAgainWhichRetriesTheCall()
        {
            // Signs in and opens Resources, then expires jdoe's sessions in the Store so that the
            // next call to the server meets an expired session.
            using var phone = new Phone(_backend).SignIn();
            phone.Do("tab Resources");
            _backend.Server.Store.ExpireSessions("jdoe");
            var screen = phone.Do("tap Benefit card");
            // The sign-in page comes with the username filled in and its button disabled until a
            // password is typed; back does not leave it.
            Assert.Contains("== AuthenticateView: Your session has timed out", screen);
            Assert.Contains("Username: jdoe", screen);
            Assert.Contains("(disabled)", screen);
            Assert.Contains("== AuthenticateView", phone.Do("back"));

            // After signing in, the card page opens without tapping Benefit card again, and it
            // shows the first 30 characters of the Store's travel description.
            phone.Do("type passwordEntry = Password1");
            screen = phone.Do("tap Sign in");
            Assert.Contains("== BenefitCardView", screen);
            Assert.Contains(_backend.Server.Store.Member("jdoe").Card.TravelDescription.Substring(0, 30), screen);
        }

        [Fact]
        public void ContactUsFromLoginOpensPhoneEmailMapAndFaq()
        {
            using var phone = new Phone(_backend);
            phone.Do("tap Get started");
            // Each contact item is checked through the request line the host prints: dial, email
            // or map.
            Assert.Contains("1-800-555-0199", phone.Do("tap Contact us"));
            Assert.Contains("DIAL 1-800-555-0199", phone.Do("tap Phone"));
            Assert.Contains("EMAIL to=contact@memberservice.example", phone.Do("tap Email"));
            Assert.Contains("MAP 43.4127291,-79.7236278", phone.Do("tap Address"));
            Assert.Contains("== FaqItemsView", phone.Do("tap FAQ"));
        }

        [Fact]
        public void LogoutFromSettingsClearsTheSession()
        {
            using var phone = new Phone(_backend).SignIn();
            Assert.Contains("== SettingsHomeView", phone.Do("tab Settings"));

            // Logout shows the login page and writes a null TokenResponse with no
            // ApplicationState, so a restart stays on the login page.
            Assert.Contains("== LoginView", phone.Do("tap Logout"));
            Assert.Contains("\"TokenResponse\": \"null\"", Prefs(phone));
            Assert.DoesNotContain("ApplicationState", Prefs(phone));
            phone.Restart();
            Assert.Contains("== LoginView", phone.Screen);
        }
    }
}
