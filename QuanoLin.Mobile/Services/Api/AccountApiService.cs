/*
 * Client for account endpoints under the account/ path. Each method builds the URL with ComposeUrl
 * from the base service and returns the base Get or Post task, so errors surface when the caller
 * awaits it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuanoLin.Data.Models;
using SymeFen.Identity;

namespace QuanoLin.Mobile.Services.Api
{
    public class AccountApiService : PrinelorApiService
    {
        private readonly string PATH = "account/";

        public AccountApiService()
        {
        }

        public Task<TokenResponse> Login(string username, string password)
        {
            // Sends an anonymous object with username and password members.
            return base.Post<TokenResponse>(ComposeUrl(PATH + "login"), new { username, password });
        }

        public Task<TokenResponse> Activate(ActivationAccount account)
        {
            return base.Post<TokenResponse>(ComposeUrl(PATH + "activate"), account);
        }

        public async Task<IEnumerable<string>> GetSecurityQuestions()
        {
            // Task types are not covariant, so the list is awaited and returned to fit the
            // IEnumerable return type.
            return await base.Get<List<string>>(ComposeUrl(PATH + "securityquestions"));
        }

        public Task<ForgotPassword> ForgotPassword(string username)
        {
            return base.Post<ForgotPassword>(ComposeUrl(PATH + "forgotpassword"), new ForgotPassword { Username = username });
        }

        public Task ResetPassword(string username, string question, string answer)
        {
            // Posts the same ForgotPassword shape as the previous call, now with the question and
            // answer filled in.
            return base.Post(ComposeUrl(PATH + "resetpassword"), new ForgotPassword { Username = username, Question = question, Answer = answer });
        }

        public Task UpdateUserProfile(UserProfile profile)
        {
            return base.Post(ComposeUrl(PATH + "profile"), profile);
        }

        public Task UpdateUserBanking(BankingInformationUpdateRequest request)
        {
            return base.Post(ComposeUrl(PATH + "banking"), request);
        }
    }
}
