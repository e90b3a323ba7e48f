using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using QuanoLin.Api;
using QuanoLin.Mobile.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuanoLin.Tests
{
    // The API stand-in, started once in this process on a free loopback port.
    public sealed class Backend : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; each host gets the real address from BaseUrl,
        /// so no test hard-codes one.
        /// </summary>
        public ApiServer Server { get; } = ApiServer.Start(0);

        public Account Jdoe => Server.Store.Members.Single(m => m.Username == "jdoe");

        // Runs a test that submits claims, adds providers or changes banking, then puts jdoe's back as they were.
        public void RestoringJdoe(Action test)
        {
            var member = Jdoe;
            // BankingInformation is kept by reference, so putting it back undoes a replacement of
            // the object, not edits made to its fields.
            var (claims, banking) = (member.Claims.Count, member.Summary.BankingInformation);
            // Each list is copied, so providers added during the test can't reach the snapshot.
            // The restored dictionary looks keys up ignoring case.
            var clinics = member.Clinics.ToDictionary(p => p.Key, p => p.Value.ToList(), StringComparer.OrdinalIgnoreCase);
            try
            {
                test();
            }
            finally
            {
                // Drops only the claims past the saved count: 3 before and 5 after removes indexes
                // 3 and 4. If the test removed claims, the count is negative and RemoveRange
                // throws.
                member.Claims.RemoveRange(claims, member.Claims.Count - claims);
                member.Clinics = clinics;
                member.Summary.BankingInformation = banking;
            }
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// Every class in this collection shares the one Backend and, with parallelization off, runs
    /// after the others against the same store.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<Backend>
    {
    }

    // The app as a person uses it: the host (the phone) in its own process, on its own device storage.
    public sealed class Phone : IDisposable
    {
        readonly Backend _backend;
        HostProcess _host;

        public Phone(Backend backend, string dataDirectory = null)
        {
            _backend = backend;
            // Without a directory each phone starts on empty storage. Dispose deletes the
            // directory even when the caller passed it in.
            DataDirectory = dataDirectory ?? Path.Combine(Path.GetTempPath(), "quanolin-test-" + Guid.NewGuid().ToString("N"));
            Start();
        }

        public string DataDirectory { get; }

        // A date as the app shows it.
        public static string Day(DateTime date) => date.ToString(QuanoLin.Mobile.AppSettings.DefaultDateFormat, CultureInfo.InvariantCulture);

        public string Screen => _host.Screen;

        public string Output => _host.Output;

        public string Do(string command) => _host.Send(command);

        public void Restart()
        {
            // The old host must stop before the new one opens the same DataDirectory, so saved
            // preferences carry over the way they do on a real restart.
            _host.Dispose();
            Start();
        }

        // Taps through onboarding to the login page, signs in and accepts the terms: the member's home.
        public Phone SignIn(string username = "jdoe", string password = "Password1")
        {
            Do("tap Get started");
            Do($"type usernameEntry = {username}");
            Do($"type passwordEntry = {password}");
            Do("tap Login");
            // The terms page appears only until this user has accepted them, so the reply is
            // checked instead of always tapping through.
            if (Do("wait AcceptTermsView 20").Contains("AcceptTermsView"))
            {
                Do("tap Checkbox");
                Do("tap doneBtn");
            }
            Do("wait HomeView 20");
            return this;
        }

        void Start()
        {
            _host = new HostProcess(DataDirectory, new Dictionary<string, string> { ["QUANOLIN_API_URL"] = _backend.Server.BaseUrl });
        }

        public void Dispose()
        {
            _host.Dispose();
            // Runs after the host has stopped, so its files are no longer in use when the
            // directory is deleted.
            Directory.Delete(DataDirectory, true);
        }
    }
}
