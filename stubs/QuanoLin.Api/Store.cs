// Stand-in for the QuanoLin backend's data (members, claims, plan, content): an in-memory store seeded from seed.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.FileUrls;
using QuanoLin.Data.Models.Member;
using QuanoLin.Data.Models.Pension;
using QuanoLin.Data.Models.SubmitAClaim;

namespace QuanoLin.Api
{
    public class Account
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string TemporaryPassword { get; set; }
        public bool Active { get; set; }
        public string SecurityQuestion { get; set; }
        public string SecurityAnswer { get; set; }
        public MemberSummary Summary { get; set; }
        public List<BenefitSummary> Benefits { get; set; } = new List<BenefitSummary>();
        public Dictionary<int, BenefitDetails> BenefitDetails { get; set; } = new Dictionary<int, BenefitDetails>();
        public List<HCSASummary> Hcsa { get; set; } = new List<HCSASummary>();
        public HealthCareSpendingAccountTopupClaims Unpaid { get; set; }
        public PensionDetails Pension { get; set; }
        public List<StoredClaim> Claims { get; set; } = new List<StoredClaim>();
        public MemberBenefitCard Card { get; set; }
        public List<MemberPriorAuth> PriorAuths { get; set; } = new List<MemberPriorAuth>();
        public Dictionary<string, List<MemberResourceFile>> Resources { get; set; } = new Dictionary<string, List<MemberResourceFile>>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, List<Clinic>> Clinics { get; set; } = new Dictionary<string, List<Clinic>>(StringComparer.OrdinalIgnoreCase);
        [JsonIgnore]
        public int SessionGeneration { get; set; }

        public string FullName => $"{Summary.FirstName} {Summary.LastName}";

        public IEnumerable<Dependent> People()
        {
            yield return new Dependent { DepId = Summary.InsuredDependentId, FirstName = Summary.FirstName, MiddleName = Summary.MiddleName, LastName = Summary.LastName, PatientId = Summary.PatientId, Relationship = Summary.Relationship, BirthDate = Summary.BirthDate };
            foreach (var d in Summary.Dependents)
            {
                yield return d;
            }
        }

        public Dependent Person(int depId) => People().FirstOrDefault(p => p.DepId == depId);

        public string NameOf(Dependent p) => p == null ? FullName : $"{p.FirstName} {p.LastName}";
    }

    public class StoredClaim : ClaimItem
    {
        public List<ClaimLine> Lines { get; set; } = new List<ClaimLine>();

        public bool ShouldSerializeLines() => false;
    }

    public class DentalCode : DentalExpenses
    {
        public string Description { get; set; }
    }

    public class Store
    {
        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = { new StringEnumConverter() }
        };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public string AsOf { get; set; }
        // The plan year the data is written for: Home's benefit period.
        public int PlanYear => DateTime.ParseExact(AsOf, "yyyy-MM-dd", Inv).Year;
        public List<string> SecurityQuestions { get; set; }
        public List<ContentItem> Content { get; set; }
        public Dictionary<string, List<FaqItem>> Faqs { get; set; }
        public Dictionary<string, string> Drugs { get; set; }
        public Dictionary<string, DentalCode> DentalCodes { get; set; }
        public List<string> ToothCodes { get; set; }
        public List<BenefitType> BenefitTypes { get; set; }
        public Dictionary<string, List<Clinic>> Practitioners { get; set; } = new Dictionary<string, List<Clinic>>(StringComparer.OrdinalIgnoreCase);
        public List<Account> Members { get; set; }

        [JsonIgnore]
        public object Sync { get; } = new object();
        [JsonIgnore]
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);
        [JsonIgnore]
        public int Generation { get; private set; }
        [JsonIgnore]
        public List<string> Outbox { get; } = new List<string>();
        int _nextId;
        static readonly Guid ClientId = new Guid("5a1e0c3d-7f52-4c3e-9b1a-2d6f0e8a4b71");

        public static Store Load(string path)
        {
            var reader = new JsonTextReader(new StringReader(System.IO.File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None };
            var root = JToken.ReadFrom(reader);
            var asOf = DateTime.ParseExact((string)root["asOf"], "yyyy-MM-dd", Inv);
            var years = DateTime.Today.Year - asOf.Year;
            ShiftDates(root, asOf.AddYears(years) > DateTime.Today ? years - 1 : years);
            var store = root.ToObject<Store>(JsonSerializer.Create(JsonSettings));
            store.Normalize();
            return store;
        }

        // Seed dates are written as of `asOf`; they move by whole years, `asOf` with them, keeping their day and month (the
        // plan year stays January to December), so that the data stays recent and no date before `asOf` lands after today.
        static void ShiftDates(JToken root, int years)
        {
            if (years == 0)
            {
                return;
            }
            foreach (var v in ((JContainer)root).Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
            {
                var s = (string)v;
                if (s.Length >= 10 && DateTime.TryParseExact(s.Substring(0, 10), "yyyy-MM-dd", Inv, DateTimeStyles.None, out var d)
                    && d.Year < 9000 && !(v.Parent is JProperty p && p.Name.Contains("birth", StringComparison.OrdinalIgnoreCase)))
                {
                    v.Value = d.AddYears(years).ToString("yyyy-MM-dd") + s.Substring(10);
                }
            }
        }

        public Account Member(string username) =>
            Members.FirstOrDefault(m => string.Equals(m.Username, username, StringComparison.OrdinalIgnoreCase));

        // Invalidates every token issued so far (for one member, or for all); new logins work again.
        public void ExpireSessions(string username = null)
        {
            lock (Sync)
            {
                if (username == null)
                {
                    Generation++;
                }
                else
                {
                    Member(username).SessionGeneration++;
                }
            }
        }

        public int NextId() => ++_nextId;

        public static DateTime Now() => new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);

        public static decimal Money(string s) => decimal.TryParse(s, NumberStyles.Number, Inv, out var d) ? d : 0m;

        public static string Money(decimal d) => d.ToString("0.00", Inv);

        public BenefitType PlanBenefit(string nameEnglish) =>
            BenefitTypes.FirstOrDefault(b => string.Equals(b.NameEnglish, nameEnglish, StringComparison.OrdinalIgnoreCase));

        public BenefitCategory Category(string nameEnglish) =>
            BenefitTypes.Where(b => b.ExtendedHealthCareTypes != null).SelectMany(b => b.ExtendedHealthCareTypes)
                .FirstOrDefault(c => string.Equals(c.NameEnglish, nameEnglish, StringComparison.OrdinalIgnoreCase));

        public BenefitType ShortBenefit(string nameEnglish)
        {
            var b = PlanBenefit(nameEnglish) ?? new BenefitType { Name = nameEnglish, NameEnglish = nameEnglish };
            return new BenefitType { Name = b.Name, NameEnglish = b.NameEnglish };
        }

        void Normalize()
        {
            var now = DateTimeOffset.Now;
            foreach (var c in Content)
            {
                c.Id = c.Id == Guid.Empty ? Guid.NewGuid() : c.Id;
                c.ClientId = ClientId;
                c.DateCreated = c.DateUpdated = now;
                foreach (var t in c.ContentItemText)
                {
                    t.Id = Guid.NewGuid();
                    t.DateCreated = t.DateUpdated = now;
                    t.Markdown ??= t.Content;
                }
            }
            foreach (var f in Faqs.Values.SelectMany(l => l))
            {
                f.Id = Guid.NewGuid();
                f.Question.Id = Guid.NewGuid();
                f.Answer.Id = Guid.NewGuid();
                f.Images ??= new List<FaqImage>();
                f.Images.ForEach(i => i.Id = Guid.NewGuid());
            }
            foreach (var cat in BenefitTypes.Where(b => b.ExtendedHealthCareTypes != null).SelectMany(b => b.ExtendedHealthCareTypes))
            {
                cat.NameEnglish ??= cat.Name;
                foreach (var s in cat.ServiceItems)
                {
                    s.Category ??= cat.CategoryCode;
                    s.NameEnglish ??= s.Name;
                }
            }
            var clinics = Practitioners.Values.Concat(Members.SelectMany(m => m.Clinics.Values)).SelectMany(l => l).ToList();
            _nextId = Math.Max(clinics.Select(c => c.ClinicId).DefaultIfEmpty().Max(), Members.SelectMany(m => m.Claims).Select(c => c.ClaimId).DefaultIfEmpty().Max());
            clinics.ForEach(c => c.AddressLine1 ??= c.Address);
            foreach (var m in Members)
            {
                NormalizeMember(m);
            }
        }

        void NormalizeMember(Account m)
        {
            var s = m.Summary;
            s.Id = m.Username;
            s.Dependents ??= new List<Dependent>();
            s.MemberResources ??= new MemberResources();
            s.BankingInformation ??= new BankingInformation();
            s.IsResourceAvailable = true;
            foreach (var b in m.Benefits)
            {
                b.BenefitTypeObj ??= ShortBenefit(b.BenefitType);
                foreach (var c in b.MemberBenefitCoverage)
                {
                    c.MemberName = m.NameOf(m.Person(c.DepId));
                    c.BenefitHistory ??= new List<BenefitHistory>();
                    c.IsHistoryAvailable = c.BenefitHistory.Count > 0;
                }
            }
            foreach (var d in m.BenefitDetails.Values)
            {
                d.CoInsuranceList ??= new List<BenefitDetailsCoInsurance>();
                d.DollarMaximumList ??= new List<BenefitDetailsDollarMaximum>();
                d.UnitMaximumList ??= new List<BenefitDetailsUnitMaximum>();
                d.DeductibleItems ??= new List<BenefitDetailsDeductible>();
                d.CoPayItems ??= new List<BenefitDetailsCoPay>();
            }
            foreach (var c in m.Claims)
            {
                NormalizeClaim(m, c);
            }
            foreach (var h in m.Hcsa)
            {
                h.TransactionHistory ??= new List<TransactionHistory>();
                h.AllocationHistory ??= new List<AllocationHistory>();
                h.ClaimsHistory ??= new List<ClaimsHistory>();
                foreach (var ch in h.ClaimsHistory)
                {
                    FillHistory(m, ch);
                }
            }
            if (m.Hcsa.Count > 0)
            {
                s.HealthCareSpendingAccountBalance = Money(m.Hcsa[0].AvailableFunds);
            }
            if (m.Unpaid != null)
            {
                m.Unpaid.ClaimList ??= new List<Claim>();
                foreach (var u in m.Unpaid.ClaimList)
                {
                    u.ClaimType ??= u.ClaimTypeEnglishName;
                    u.ClaimLineStatus ??= "Approved";
                    u.PatientId ??= m.People().FirstOrDefault(p => m.NameOf(p) == u.PatientName)?.PatientId ?? s.PatientId;
                }
            }
            if (m.Pension != null)
            {
                m.Pension.Member.FirstName ??= s.FirstName;
                m.Pension.Member.LastName ??= s.LastName;
                m.Pension.Member.Birthdate = s.BirthDate;
                m.Pension.CalculatorUrl ??= "";
            }
            foreach (var kv in m.Resources)
            {
                foreach (var f in kv.Value)
                {
                    f.FileExtension ??= Path.GetExtension(f.Url).TrimStart('.');
                    f.FileNameField ??= f.FileName;
                    f.FileTypeField ??= kv.Key;
                }
            }
        }

        public void NormalizeClaim(Account m, StoredClaim c)
        {
            c.BenefitType ??= ShortBenefit(c.BenefitName);
            c.BenefitName ??= c.BenefitType.Name;
            c.ClaimType ??= c.BenefitName;
            c.ClaimStatus ??= c.ClaimStatusEnum.ToString();
            c.DependentId ??= new[] { m.Summary.InsuredDependentId };
            var person = m.Person(c.DependentId[0]);
            c.PatientName ??= m.NameOf(person);
            c.Receipts ??= new List<ClaimReceiptItem>();
            c.Lines ??= new List<ClaimLine>();
            var processed = c.ClaimStatusDate != null ? DateTime.Parse(c.ClaimStatusDate, Inv) : c.ClaimStatusEnum == ClaimStatus.Pending ? default : c.SubmittedDate.AddDays(2);
            c.ClaimStatusDate ??= (c.ClaimStatusEnum == ClaimStatus.Pending ? c.SubmittedDate : processed).ToString("s", Inv);
            if (c.ExplanationOfBenefitsFileExists)
            {
                c.EoBFileName ??= $"EOB_{c.ClaimCode}.pdf";
                c.EobUrl ??= $"/files/eob/{c.ClaimCode}.pdf";
            }
            var n = 0;
            foreach (var l in c.Lines)
            {
                l.ClaimLineId = l.ClaimLineId == 0 ? ++n : l.ClaimLineId;
                l.ClaimId = c.ClaimId;
                l.ClaimCode = c.ClaimCode;
                l.BenefitName = c.BenefitName;
                l.BenefitType = c.BenefitType;
                l.ClaimType = c.ClaimType;
                l.DependentId = c.DependentId[0];
                l.PatientId = person?.PatientId;
                l.PatientName = c.PatientName;
                l.RelationshipCategory = person?.Relationship;
                l.CertificateId = int.TryParse(m.Summary.CertificateNumber, out var cert) ? cert : 0;
                l.PayeeType ??= "Member";
                l.Status = l.ClaimLineStatus == null ? c.ClaimStatusEnum : (ClaimStatus)Enum.Parse(typeof(ClaimStatus), l.ClaimLineStatus);
                l.ClaimLineStatus = l.Status.ToString();
                l.ProcessedDate = l.ProcessedDate == default ? processed : l.ProcessedDate;
                l.ServiceDate = l.ServiceDate == default ? c.SubmittedDate.Date : l.ServiceDate;
                l.TotalPayAmmount ??= "0.00";
                l.ExplanationOfBenefits ??= new List<ExplanationOfBenefits>();
                for (var i = 0; i < l.ExplanationOfBenefits.Count; i++)
                {
                    l.ExplanationOfBenefits[i].Sequence = i + 1;
                }
                var paid = Money(l.TotalPayAmmount);
                l.PaymentInfo ??= paid > 0
                    ? new List<PaymentInfo> { new PaymentInfo { PayableAmmount = paid, PaymentAmmount = paid, PaymentDate = processed, PaymentReferenceNumber = $"D{c.ClaimId}" } }
                    : new List<PaymentInfo>();
                l.EoBFileName = c.EoBFileName;
                l.EobUrl = c.EobUrl;
                l.explanationOfBenefitsFileExists = c.ExplanationOfBenefitsFileExists;
            }
            c.HasLines = c.Lines.Count > 0;
            c.ServiceDate ??= c.HasLines ? c.Lines.Select(l => l.ServiceDate).Distinct().ToArray() : new[] { c.SubmittedDate.Date };
            if (c.SubmittedAmmount == 0)
            {
                c.SubmittedAmmount = c.Lines.Sum(l => l.SubmitedAmmount);
            }
            c.PaidAmount ??= Money(c.Lines.Sum(l => Money(l.TotalPayAmmount)));
            if (c.EligibleAmmount == 0 && c.ClaimStatusEnum == ClaimStatus.Approved)
            {
                c.EligibleAmmount = c.Lines.Where(l => l.Status == ClaimStatus.Approved).Sum(l => l.SubmitedAmmount);
            }
        }

        public void FillHistory(Account m, ClaimsHistory h)
        {
            var c = m.Claims.FirstOrDefault(x => x.ClaimId == h.ClaimId);
            if (c == null)
            {
                return;
            }
            h.ClaimNumber ??= c.ClaimCode;
            h.ProcessedDate = c.Lines.Select(l => l.ProcessedDate).FirstOrDefault();
            h.DatesOfService ??= c.ServiceDate;
            h.DateOfService = c.ServiceDate[0];
            h.Status ??= c.ClaimStatus;
            h.Benefit ??= c.BenefitName;
            h.BenefitType ??= c.BenefitType;
            if (h.AmountPaid == 0)
            {
                h.AmountPaid = c.Lines.Sum(l => l.HealthCareSpendingAccountPaymentAmmount);
            }
        }
    }
}
