// Stand-in for the QuanoLin backend's REST API (/api/v1/...): every path the app's services build, answered from the Store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.Mobile;
using QuanoLin.Data.Models.SubmitAClaim;

namespace QuanoLin.Api
{
    public static class Endpoints
    {
        const string Members = "members/{memberId}/";
        const string Submit = "submitaclaim/{memberId}/";
        static readonly Regex EmailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

        public static void Map(ApiServer s)
        {
            // Anonymous: content, FAQ and the account calls made before sign-in.
            s.Map("GET", "content/all", r => WhiteLabel(r).Store.Content);
            s.Map("GET", "faqs/all", r => WhiteLabel(r).Store.Faqs[string.Equals(r.Query("isEnglish"), "false", StringComparison.OrdinalIgnoreCase) ? "fr" : "en"]);
            s.Map("POST", "account/login", Login);
            s.Map("POST", "account/activate", Activate);
            s.Map("GET", "account/securityquestions", r => r.Store.SecurityQuestions);
            s.Map("POST", "account/forgotpassword", ForgotPassword);
            s.Map("POST", "account/resetpassword", ResetPassword);
            s.Map("POST", "account/profile", UpdateProfile);
            s.Map("POST", "account/banking", UpdateBanking);

            s.Map("GET", "mobile/summary", r => MobileSummary(r.Store, r.Member));
            s.Map("GET", Members + "summary", r => r.Member.Summary);
            s.Map("GET", Members + "pension", r => r.Member.Pension ?? throw ApiFault.Missing("This member has no pension plan."));
            s.Map("GET", Members + "benefits", r => r.Member.Benefits);
            s.Map("GET", Members + "{benefitId}/{dependentId}/benefitDetails", BenefitDetails);
            s.Map("GET", Members + "benefits/{dependentId}/{benefitType}/history", r => r.Member.Benefits
                .Where(b => string.Equals(b.BenefitType, r.Route("benefitType"), StringComparison.OrdinalIgnoreCase))
                .SelectMany(b => b.MemberBenefitCoverage).Where(c => c.DepId == r.RouteInt("dependentId"))
                .SelectMany(c => c.BenefitHistory).ToList());
            s.Map("GET", Members + "healthCareSpendingAccount", r => r.Member.Summary.IsHCSAAvailable ? r.Member.Hcsa : throw ApiFault.Missing("This member has no Health Care Spending Account."));
            s.Map("GET", Members + "BenefitCard", r => BenefitCard(r.Store, r.Member));
            s.Map("GET", Members + "priorauthlist", r => r.Member.PriorAuths);
            s.Map("GET", "resources/{memberId}/{fileType}", r => r.Member.Resources.TryGetValue(r.Route("fileType"), out var files) ? files : new List<QuanoLin.Data.Models.FileUrls.MemberResourceFile>());

            s.Map("GET", "claims/{memberId}/{start}/{end}/{page}/{size}/{benefitId}/{dependentId}/{status}", r => QueryClaims(r.Store, r.Member,
                r.RouteDate("start"), r.RouteDate("end"), r.RouteInt("page"), r.RouteInt("size"), r.RouteInt("benefitId"), r.RouteInt("dependentId"),
                r.RouteInt("status"), string.Equals(r.Query("onlyReceipts"), "true", StringComparison.OrdinalIgnoreCase)));
            s.Map("POST", "claims/{memberId}/claimLines/{claimId}", ClaimDetail);

            s.Map("GET", Submit + "healthCareSpendingAccountUnpaidExpenses/{patient}/{claimType}/{start}/{end}/{size}/{page}", UnpaidExpenses);
            s.Map("GET", Submit + "searchDrugByDrugIdentNumber/{din}", Drug);
            s.Map("GET", Submit + "dentalexpenses/{code}", DentalProcedure);
            s.Map("POST", Submit + "SearchDentalSegmentCode", ToothCode);
            s.Map("POST", Submit + "searchPractitionerByCategoryAndPhoneNumberAndPostalCode", SearchPractitioners);
            s.Map("POST", Submit + "submitaclaim", Submissions.SubmitClaim);
            s.Map("POST", Submit + "receipt", Submissions.SubmitReceipts);
            s.Map("POST", Submit + "email", EmailConfirmation);

            s.Map("GET", "clinics/{category}", r => r.Member.Clinics.TryGetValue(r.Route("category"), out var list) ? list : new List<Clinic>());
            s.Map("DELETE", "clinics/{clinicId}", DeleteClinic);
        }

        static Req WhiteLabel(Req r) =>
            (r.Query("wlkey") ?? r.Context.Request.Headers["wlkey"].FirstOrDefault()) == "zenvovel" ? r : throw ApiFault.Bad("Unknown white label key.");

        static ApiFault Invalid(string text) => new ApiFault(400, ErrorCodes.InvalidCredentials, text);

        static object Login(Req r)
        {
            var body = r.Body<Newtonsoft.Json.Linq.JObject>();
            var m = r.Store.Member((string)body["username"]);
            var password = (string)body["password"];
            if (m != null && !m.Active && m.TemporaryPassword != null && m.TemporaryPassword == password)
            {
                throw new ApiFault(400, ErrorCodes.ActivationRequired, "Your account must be activated before you can sign in.");
            }
            if (m == null || !m.Active || m.Password != password)
            {
                throw Invalid("The username or password is incorrect.");
            }
            return r.Server.IssueToken(m);
        }

        static object Activate(Req r)
        {
            var a = r.Body<ActivationAccount>();
            var m = r.Store.Member(a.Username);
            if (m == null || m.Active || m.TemporaryPassword == null || m.TemporaryPassword != a.TemporaryPassword)
            {
                throw Invalid("The username or temporary password is incorrect.");
            }
            CheckPassword(a.Password, a.ConfirmPassword);
            CheckEmail(a.Email, a.ConfirmEmail);
            if (!r.Store.SecurityQuestions.Contains(a.SecurityQuestion) || string.IsNullOrWhiteSpace(a.SecurityAnswer))
            {
                throw ApiFault.Bad("Choose a security question and give its answer.");
            }
            m.Password = a.Password;
            m.TemporaryPassword = null;
            m.Active = true;
            m.Summary.Email = a.Email;
            m.SecurityQuestion = a.SecurityQuestion;
            m.SecurityAnswer = a.SecurityAnswer.Trim();
            return r.Server.IssueToken(m);
        }

        static void CheckPassword(string password, string confirm)
        {
            if (password == null || password.Length < 8 || password.Length > 15)
            {
                throw ApiFault.Bad("The password must have 8 to 15 characters.");
            }
            if (password != confirm)
            {
                throw ApiFault.Bad("The password and its confirmation do not match.");
            }
        }

        static void CheckEmail(string email, string confirm)
        {
            if (email == null || !EmailRegex.IsMatch(email))
            {
                throw ApiFault.Bad("The email address is not valid.");
            }
            if (confirm != null && !string.Equals(email, confirm, StringComparison.OrdinalIgnoreCase))
            {
                throw ApiFault.Bad("The email address and its confirmation do not match.");
            }
        }

        static Account ActiveMember(Req r, string username) =>
            r.Store.Member(username) is Account m && m.Active && m.SecurityQuestion != null ? m : throw ApiFault.Missing("No active account has this username.");

        static object ForgotPassword(Req r)
        {
            var m = ActiveMember(r, r.Body<ForgotPassword>().Username);
            return new ForgotPassword { Username = m.Username, Question = m.SecurityQuestion };
        }

        // A right answer replaces the password by a temporary one, sent by email; the next sign-in activates the account again.
        static object ResetPassword(Req r)
        {
            var f = r.Body<ForgotPassword>();
            var m = ActiveMember(r, f.Username);
            if (!string.Equals(m.SecurityAnswer, f.Answer?.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                throw ApiFault.Bad("The answer to the security question is incorrect.");
            }
            m.TemporaryPassword = "T" + Guid.NewGuid().ToString("N").Substring(0, 7);
            m.Active = false;
            r.Store.Outbox.Add($"To: {m.Summary.Email}\nSubject: Password reset\nYour temporary password is {m.TemporaryPassword}");
            return new { message = $"A temporary password was sent to {m.Summary.Email}." };
        }

        static void CheckCurrentPassword(Account m, string password)
        {
            if (m.Password != password)
            {
                throw ApiFault.Bad("The current password is incorrect.");
            }
        }

        static UserProfile Profile(Store store, Account m) => new UserProfile
        {
            Username = m.Username,
            CertificateNumber = m.Summary.CertificateNumber,
            Email = m.Summary.Email,
            SecurityQuestion = m.SecurityQuestion,
            SecurityQuestions = store.SecurityQuestions
        };

        static object UpdateProfile(Req r)
        {
            var m = r.Member;
            var p = r.Body<UserProfile>();
            CheckCurrentPassword(m, p.CurrentPassword);
            if (!string.IsNullOrEmpty(p.Email))
            {
                CheckEmail(p.Email, p.ConfirmEmail);
            }
            if (!string.IsNullOrEmpty(p.NewPassword))
            {
                CheckPassword(p.NewPassword, p.ConfirmNewPassword);
            }
            if (!string.IsNullOrEmpty(p.SecurityQuestion) && (!r.Store.SecurityQuestions.Contains(p.SecurityQuestion) || string.IsNullOrWhiteSpace(p.SecurityAnswer)))
            {
                throw ApiFault.Bad("Choose a security question and give its answer.");
            }
            if (!string.IsNullOrEmpty(p.Email))
            {
                m.Summary.Email = p.Email;
            }
            if (!string.IsNullOrEmpty(p.NewPassword))
            {
                m.Password = p.NewPassword;
            }
            if (!string.IsNullOrEmpty(p.SecurityQuestion))
            {
                m.SecurityQuestion = p.SecurityQuestion;
                m.SecurityAnswer = p.SecurityAnswer.Trim();
            }
            return Profile(r.Store, m);
        }

        static object UpdateBanking(Req r)
        {
            var m = r.Member;
            var b = r.Body<BankingInformationUpdateRequest>();
            CheckCurrentPassword(m, b.CurrentPassword);
            if (!Regex.IsMatch(b.TransitNumber ?? "", @"^\d{5}$") || !Regex.IsMatch(b.InstitutionNumber ?? "", @"^\d{3}$") || !Regex.IsMatch(b.AccountNumber ?? "", @"^\d{7,16}$"))
            {
                throw ApiFault.Bad("The transit number needs 5 digits, the institution number 3 and the account number 7 to 16.");
            }
            m.Summary.BankingInformation = new BankingInformation { AccountNumber = b.AccountNumber, BankNumber = b.InstitutionNumber, BankTransitNumber = b.TransitNumber, Currency = "Canadian Dollar" };
            return m.Summary.BankingInformation;
        }

        static MobileSummary MobileSummary(Store store, Account m)
        {
            var today = DateTime.Today;
            var claims = m.Claims.OrderByDescending(c => c.SubmittedDate).ThenByDescending(c => c.ClaimId).ToList();
            List<ClaimItem> ByStatus(ClaimStatus s) => claims.Where(c => c.ClaimStatusEnum == s).Cast<ClaimItem>().ToList();
            var year = claims.Where(c => c.ClaimStatusEnum == ClaimStatus.Approved && c.SubmittedDate.Year == store.PlanYear).ToList();
            var items = year.GroupBy(c => c.BenefitType.NameEnglish)
                .Select(g => new BenefitPaidItem { BenefitName = g.First().BenefitType.Name, BenefitCommonName = g.Key, TotalPaidAmount = (double)g.Sum(c => Store.Money(c.PaidAmount) - c.Lines.Sum(l => l.HealthCareSpendingAccountPaymentAmmount)) })
                .Where(i => i.TotalPaidAmount > 0)
                .ToList();
            var hcsaPaid = (double)year.SelectMany(c => c.Lines).Sum(l => l.HealthCareSpendingAccountPaymentAmmount);
            if (hcsaPaid > 0)
            {
                items.Add(new BenefitPaidItem { BenefitName = "Health Care Spending Account", BenefitCommonName = "HCSA", TotalPaidAmount = hcsaPaid });
            }
            return new MobileSummary
            {
                MemberSummary = m.Summary,
                UserProfile = Profile(store, m),
                FilterDetails = new ClaimsFilterCriteria
                {
                    Benefits = new[] { new ClaimsFilter { Label = "All", Id = 0 } }.Concat(store.BenefitTypes.Select((b, i) => new ClaimsFilter { Label = b.Name, Id = i + 1 })).ToList(),
                    // the app's status picker leaves out the entry at index 1
                    Statuses = new[] { new ClaimsFilter { Label = "All", Id = 0 } }.Concat(new[] { ClaimStatus.Unknown, ClaimStatus.Approved, ClaimStatus.Rejected, ClaimStatus.Reversed, ClaimStatus.Pending }
                        .Select(s => new ClaimsFilter { Label = s.ToString(), Id = (int)s + 1 })).ToList(),
                    Patient = new[] { new ClaimsFilter { Label = "All", Id = 0 } }.Concat(m.People().Select(p => new ClaimsFilter { Label = m.NameOf(p), Id = p.DepId })).ToList()
                },
                Claims = QueryClaims(store, m, today.AddDays(-365 * 3), today, 1, 20, 0, 0, 0, false),
                ClaimsSummary = new ClaimsSummary
                {
                    ApprovedClaims = ByStatus(ClaimStatus.Approved),
                    RejectedClaims = ByStatus(ClaimStatus.Rejected),
                    ReversedClaims = ByStatus(ClaimStatus.Reversed),
                    PendingClaims = ByStatus(ClaimStatus.Pending)
                },
                BenefitSpendSummary = new BenefitPaidSummary
                {
                    PeriodStartDate = new DateTimeOffset(new DateTime(store.PlanYear, 1, 1)),
                    PeriodEndDate = new DateTimeOffset(new DateTime(store.PlanYear, 12, 31)),
                    Items = items,
                    TotalPaid = items.Sum(i => i.TotalPaidAmount)
                },
                BenefitTypes = store.BenefitTypes
            };
        }

        // benefitId, dependentId and status are the ids of the mobile summary's filterDetails; 0 means all.
        public static Claims QueryClaims(Store store, Account m, DateTime start, DateTime end, int page, int size, int benefitId, int dependentId, int status, bool onlyReceipts)
        {
            size = size > 0 ? size : 20;
            page = Math.Max(page, 1);
            var benefit = benefitId > 0 && benefitId <= store.BenefitTypes.Count ? store.BenefitTypes[benefitId - 1].NameEnglish : null;
            var found = m.Claims
                .Where(c => c.SubmittedDate.Date >= start && c.SubmittedDate.Date <= end)
                .Where(c => benefit == null || c.BenefitType.NameEnglish == benefit)
                .Where(c => dependentId == 0 || c.DependentId.Contains(dependentId))
                .Where(c => status == 0 || (int)c.ClaimStatusEnum == status - 1)
                .Where(c => !onlyReceipts || c.Receipts.Count > 0)
                .OrderByDescending(c => c.SubmittedDate).ThenByDescending(c => c.ClaimId).ToList();
            return new Claims
            {
                ClaimsList = found.Skip((page - 1) * size).Take(size).Cast<ClaimItem>().ToList(),
                TotalClaims = found.Count,
                TotalPages = (found.Count + size - 1) / size,
                CurrentPage = page,
                StartDate = new DateTimeOffset(start).ToUnixTimeSeconds(),
                EndDate = new DateTimeOffset(end).ToUnixTimeSeconds()
            };
        }

        static object ClaimDetail(Req r)
        {
            var c = r.Member.Claims.FirstOrDefault(x => x.ClaimId == r.RouteInt("claimId")) ?? throw ApiFault.Missing("This claim does not exist.");
            return new ClaimDetail { ClaimId = c.ClaimId, ClaimLines = c.Lines, Receipts = c.Receipts };
        }

        static object BenefitDetails(Req r)
        {
            var m = r.Member;
            var benefit = m.Benefits.FirstOrDefault(b => b.Id == r.RouteInt("benefitId"));
            var person = m.Person(r.RouteInt("dependentId"));
            if (benefit == null || person == null || !m.BenefitDetails.TryGetValue(benefit.Id, out var d))
            {
                throw ApiFault.Missing("No benefit details for this benefit and person.");
            }
            return new BenefitDetails
            {
                BenefitDescription = d.BenefitDescription,
                PatientName = m.NameOf(person),
                CoInsuranceList = d.CoInsuranceList,
                DollarMaximumList = d.DollarMaximumList,
                UnitMaximumList = d.UnitMaximumList,
                DeductibleItems = d.DeductibleItems,
                CoPayItems = d.CoPayItems
            };
        }

        static object BenefitCard(Store store, Account m)
        {
            var card = m.Card ?? throw ApiFault.Missing("This member has no benefit card.");
            var s = m.Summary;
            return new MemberBenefitCard
            {
                PolicyName = s.PolicyName,
                PolicyNumber = s.PolicyNumber,
                CertificateNumber = s.CertificateNumber,
                Carrier = card.Carrier,
                HelpLineNumber = card.HelpLineNumber,
                TravelDescription = card.TravelDescription,
                CardBenefitCoverage = m.Benefits.Select(b => new CardBenefitCoverage { BenefitType = b.BenefitTypeObj.Name, BenefitCoverage = b.BenefitCoverage }).ToList(),
                CardCoveredLives = m.People().Select(p => new CardCoveredLife { FirstName = p.FirstName, MiddleName = p.MiddleName, LastName = p.LastName, Relationship = p.Relationship, PatientId = p.PatientId }).ToList()
            };
        }

        // Unpaid expenses the HCSA can top up; page size comes before page number in this path.
        static object UnpaidExpenses(Req r)
        {
            var m = r.Member;
            var u = m.Summary.IsHCSAAvailable && m.Unpaid != null ? m.Unpaid : throw ApiFault.Missing("This member has no Health Care Spending Account.");
            string patient = r.Route("patient"), type = r.Route("claimType");
            DateTime start = r.RouteDate("start"), end = r.RouteDate("end");
            int size = Math.Max(r.RouteInt("size"), 1), page = Math.Max(r.RouteInt("page"), 1);
            var found = u.ClaimList
                .Where(c => patient == "All" || string.Equals(c.PatientName, patient, StringComparison.OrdinalIgnoreCase))
                .Where(c => type == "All" || string.Equals(c.ClaimTypeEnglishName, type, StringComparison.OrdinalIgnoreCase))
                .Where(c => c.ServiceDate.Date >= start && c.ServiceDate.Date <= end)
                .OrderByDescending(c => c.ServiceDate).ThenBy(c => c.ClaimId).ThenBy(c => c.ClaimLineId).ToList();
            var pages = (found.Count + size - 1) / size;
            if (page > 1 && page > pages)
            {
                throw new ApiFault(404, ErrorCodes.NoMorePages, "There are no more unpaid expenses.");
            }
            return new HealthCareSpendingAccountTopupClaims
            {
                HCSARiskMethod = u.HCSARiskMethod,
                CurrentYearPeriod = u.CurrentYearPeriod,
                PastYearPeriod = u.PastYearPeriod,
                PageNumber = page,
                TotalPages = pages,
                ClaimList = found.Skip((page - 1) * size).Take(size).ToList(),
                FilterCriteria = new FilterCriteria
                {
                    Members = u.ClaimList.Select(c => c.PatientName).Distinct().ToList(),
                    Benefits = u.ClaimList.Select(c => c.ClaimTypeEnglishName).Distinct().ToList()
                }
            };
        }

        static object Drug(Req r)
        {
            _ = r.Member;
            return r.Store.Drugs.TryGetValue(r.Route("din"), out var name)
                ? new SearchDrugByDrugIdentNumber { Name = name }
                : throw new ApiFault(404, ErrorCodes.InvalidDin, "The DIN entered is not valid.");
        }

        // What the dental expense screen shows: lab charge when LabAllowed is "3", NumSurfaces surfaces, a tooth code when TreatmentSite is "1".
        static object DentalProcedure(Req r)
        {
            _ = r.Member;
            return r.Store.DentalCodes.TryGetValue(r.Route("code"), out var c)
                ? new DentalExpenses { TreatmentSite = c.TreatmentSite, NumSurfaces = c.NumSurfaces, LabAllowed = c.LabAllowed }
                : throw new ApiFault(404, ErrorCodes.InvalidProcedureCode, "The procedure code entered is not valid.");
        }

        static object ToothCode(Req r)
        {
            _ = r.Member;
            var q = r.Body<SearchDentalSegmentCodeRequest>();
            if (!r.Store.DentalCodes.TryGetValue(q.DentalProcCode ?? "", out var code) || code.TreatmentSite != "1" || !r.Store.ToothCodes.Contains(q.SegmentCode))
            {
                throw new ApiFault(404, ErrorCodes.InvalidToothCode, "The tooth code entered is not valid for this procedure.");
            }
            return new { valid = true };
        }

        static object SearchPractitioners(Req r)
        {
            _ = r.Member;
            var q = r.Body<SearchPractitionerByPhoneNumberAndPostalCodeRequest>();
            string Digits(string s) => Regex.Replace(s ?? "", @"\D", "");
            string Postal(string s) => (s ?? "").Replace(" ", "").ToUpperInvariant();
            if (string.IsNullOrEmpty(q.Category) || Digits(q.PhoneNumber).Length != 10 || Postal(q.PostalCode).Length != 6)
            {
                throw ApiFault.Bad("Give a category, a phone number (000)000-0000 and a postal code A0A 0A0.");
            }
            return r.Store.Practitioners.TryGetValue(q.Category, out var list)
                ? list.Where(c => Digits(c.Phone) == Digits(q.PhoneNumber) && Postal(c.PostalCode) == Postal(q.PostalCode)).ToList()
                : new List<Clinic>();
        }

        static object DeleteClinic(Req r)
        {
            var id = r.RouteInt("clinicId");
            var removed = r.Member.Clinics.Values.Sum(l => l.RemoveAll(c => c.ClinicId == id));
            return removed > 0 ? "Deleted" : throw ApiFault.Missing("This clinic is not in your list.");
        }

        static object EmailConfirmation(Req r)
        {
            var m = r.Member;
            var q = r.Body<RequestClaimEmail>();
            var codes = (q.ClaimIds ?? new List<int>()).Select(id => m.Claims.FirstOrDefault(c => c.ClaimId == id)?.ClaimCode ?? throw ApiFault.Missing($"Claim {id} does not exist.")).ToList();
            r.Store.Outbox.Add($"To: {m.Summary.Email}\nSubject: Claim confirmation\nClaims: {string.Join(", ", codes)}");
            return new { sent = codes.Count };
        }
    }
}
