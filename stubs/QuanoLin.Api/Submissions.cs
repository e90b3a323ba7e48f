// Stand-in for the QuanoLin backend's claim submission: stores submitted claims (pending), HCSA top-ups and receipt uploads.
using System;
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;

namespace QuanoLin.Api
{
    public static class Submissions
    {
        class Line
        {
            public string ServiceDate;
            public string Code;
            public string Description;
            public decimal Amount;
            public decimal Cob;
        }

        public static object SubmitClaim(Req r)
        {
            var m = r.Member;
            var q = r.Body<SubmitAClaimRequest>();
            if (q.HCSAParameters != null && q.HCSAParameters.Count > 0)
            {
                return SubmitHcsa(r.Store, m, q.HCSAParameters);
            }
            if (!m.Summary.IsWebSubmitAccess)
            {
                throw ApiFault.Bad("Online claim submission is not available for this plan.");
            }
            var store = r.Store;
            SubmitAClaimRequestBase head;
            string benefit;
            List<Line> lines;
            ClinicInformationBase clinic;
            if (q.DrugParameters != null)
            {
                var d = q.DrugParameters;
                (head, benefit, clinic) = (d, "Drug", d.ClinicInformationDrug);
                lines = d.DrugClaimLines.Select(l => new Line
                {
                    ServiceDate = l.ServiceDate,
                    Code = l.DrugInfo.DrugIdentificationNumber,
                    Description = store.Drugs.TryGetValue(l.DrugInfo.DrugIdentificationNumber ?? "", out var name) ? name : throw new ApiFault(400, ErrorCodes.InvalidDin, $"The DIN {l.DrugInfo.DrugIdentificationNumber} is not valid."),
                    Amount = l.DrugInfo.DrugCost + l.DrugInfo.DispenseFee,
                    Cob = l.COBField?.COBAmount ?? 0
                }).ToList();
            }
            else if (q.DentalParameters != null)
            {
                var d = q.DentalParameters;
                (head, benefit, clinic) = (d, "Dental", d.ClinicInformationDental);
                lines = d.DentalClaimLines.Select(l => new Line
                {
                    ServiceDate = l.ServiceDate,
                    Code = l.DentalInfo.ProcedureCode,
                    Description = store.DentalCodes.TryGetValue(l.DentalInfo.ProcedureCode ?? "", out var code) ? code.Description : throw new ApiFault(400, ErrorCodes.InvalidProcedureCode, $"The procedure code {l.DentalInfo.ProcedureCode} is not valid."),
                    Amount = l.DentalInfo.ProcedureFees + l.DentalInfo.LaboratoryFees,
                    Cob = l.COBField?.COBAmount ?? 0
                }).ToList();
            }
            else if (q.EHCParameters != null)
            {
                var e = q.EHCParameters;
                (head, benefit) = (e, "Extended Health Care");
                clinic = (ClinicInformationBase)e.ClinicInformationOtherExtendedHealthCare ?? e.ClinicInformationExtendedHealthCare;
                var category = store.Category(e.ClinicType) ?? throw ApiFault.Bad($"'{e.ClinicType}' is not a service type of this plan.");
                lines = e.ExtendedHealthCareLines.Select(l => new Line
                {
                    ServiceDate = l.ServiceDate,
                    Code = l.ExtendedHealthCareLineInfo.ServiceCode,
                    Description = category.ServiceItems.FirstOrDefault(i => i.ServiceCode == l.ExtendedHealthCareLineInfo.ServiceCode)?.NameEnglish ?? throw ApiFault.Bad($"The expense type {l.ExtendedHealthCareLineInfo.ServiceCode} is not valid."),
                    Amount = l.ExtendedHealthCareLineInfo.AmountPaid,
                    Cob = l.COBField?.COBAmount ?? 0
                }).ToList();
            }
            else
            {
                throw ApiFault.Bad("The claim has no parameters.");
            }
            var person = m.People().FirstOrDefault(p => p.PatientId == head.PatientId) ?? throw ApiFault.Bad("The patient is not covered by this plan.");
            if (lines.Count == 0 || lines.Count > 7 || lines.Any(l => l.Amount <= 0 || l.Cob < 0 || l.Cob >= l.Amount))
            {
                throw ApiFault.Bad("A claim needs 1 to 7 expenses, each with an amount above 0 and a COB amount below it.");
            }
            if (clinic == null)
            {
                throw ApiFault.Bad("The claim has no provider.");
            }
            var claim = NewClaim(store, m, benefit, person.DepId);
            claim.ClaimType = benefit == "Extended Health Care" ? store.Category(head.ClinicType).NameEnglish : benefit;
            claim.Lines = lines.Select(l => new ClaimLine
            {
                ServiceCode = l.Code,
                ServiceCodeDescription = l.Description,
                ServiceDate = DateTime.TryParse(l.ServiceDate, out var date) ? date.Date : claim.SubmittedDate.Date,
                SubmitedAmmount = l.Amount,
                ExplanationOfBenefits = new List<ExplanationOfBenefits>
                {
                    new ExplanationOfBenefits { ExplanationOfBenefitsCode = "PEND1", ExplanationOfBenefitsMessage = "Your claim has been received and will be reviewed by a claims examiner." }
                }
            }).ToList();
            store.NormalizeClaim(m, claim);
            KeepClinic(store, m, head.ClinicType, clinic, head.ContactInformation);
            var confirmation = Confirmation(claim);
            confirmation.EligibleAmount = lines.Sum(l => l.Amount - l.Cob);
            for (var i = 0; i < lines.Count; i++)
            {
                confirmation.ClaimLines[i].CoordinationOfBenefitAmount = confirmation.ClaimLines[i].CoPayAmount = lines[i].Cob;
                confirmation.ClaimLines[i].EligibleAmount = lines[i].Amount - lines[i].Cob;
            }
            return confirmation;
        }

        static StoredClaim NewClaim(Store store, Account m, string benefit, int depId)
        {
            var id = store.NextId();
            var claim = new StoredClaim
            {
                ClaimId = id,
                ClaimCode = $"W{id % 100000000:D8}",
                BenefitName = store.ShortBenefit(benefit).Name,
                BenefitType = store.ShortBenefit(benefit),
                ClaimStatusEnum = ClaimStatus.Pending,
                DependentId = new[] { depId },
                SubmittedDate = Store.Now()
            };
            m.Claims.Add(claim);
            return claim;
        }

        static SubmitAClaimConfirmation Confirmation(StoredClaim c) => new SubmitAClaimConfirmation
        {
            ClaimCode = c.ClaimCode,
            ClaimId = c.ClaimId.ToString(),
            ClaimStatus = c.ClaimStatus,
            SubmittedAmount = c.SubmittedAmmount,
            EligibleAmount = c.EligibleAmmount,
            PaidAmount = Store.Money(c.PaidAmount),
            PaidByHCSA = c.Lines.Sum(l => l.HealthCareSpendingAccountPaymentAmmount),
            SessionId = Guid.NewGuid().ToString().ToUpperInvariant(),
            StatusRsn = "0",
            ClaimLines = c.Lines.Select(l => new ClaimLines
            {
                ClaimLineId = l.ClaimLineId,
                ServiceCode = l.ServiceCode,
                ServiceCodeDescription = l.ServiceCodeDescription,
                Status = l.ClaimLineStatus,
                SubmitAmount = l.SubmitedAmmount,
                EligibleAmount = l.Status == ClaimStatus.Approved ? l.SubmitedAmmount : 0,
                PaidHCSAAmount = l.HealthCareSpendingAccountPaymentAmmount,
                PlanPaid = Store.Money(l.TotalPayAmmount) - l.HealthCareSpendingAccountPaymentAmmount,
                TotalPaid = Store.Money(l.TotalPayAmmount),
                ExplanationOfBenefits = l.ExplanationOfBenefits.Select(e => new ExplanationOfBenefit { Code = e.ExplanationOfBenefitsCode, Message = e.ExplanationOfBenefitsMessage }).ToList()
            }).ToList()
        };

        // A provider the member claimed with for the first time joins the member's earlier-used providers of that category.
        static void KeepClinic(Store store, Account m, string category, ClinicInformationBase info, ContactInformation contact)
        {
            if (!m.Clinics.TryGetValue(category, out var list))
            {
                m.Clinics[category] = list = new List<Clinic>();
            }
            if (info.ClinicId != 0 && list.Any(c => c.ClinicId == info.ClinicId))
            {
                return;
            }
            var known = info.ClinicId == 0 ? null : store.Practitioners.Values.SelectMany(l => l).FirstOrDefault(c => c.ClinicId == info.ClinicId);
            var clinic = new Clinic
            {
                ClinicId = info.ClinicId != 0 ? info.ClinicId : store.NextId(),
                ClinicName = (info as ClinicInformationDrug)?.ClinicName ?? (info as ClinicInformationOtherExtendedHealthCare)?.ClinicName ?? known?.ClinicName,
                FirstName = (info as ClinicInformationDental)?.FirstName ?? (info as ClinicInformationExtendedHealthCare)?.FirstName,
                LastName = (info as ClinicInformationDental)?.LastName ?? (info as ClinicInformationExtendedHealthCare)?.LastName,
                RegistrationNumber = info.RegistrationNumber,
                ProviderCode = (info as ClinicInformationDental)?.ProviderCode ?? (info as ClinicInformationDrug)?.ProviderCode ?? (info as ClinicInformationExtendedHealthCare)?.ProviderCode,
                ProviderAssignmentAuth = (info as ClinicInformationDental)?.ProviderAssignmentAuth ?? (info as ClinicInformationDrug)?.ProviderAssignmentAuth ?? (info as ClinicInformationExtendedHealthCare)?.ProviderAssignmentAuth,
                PractitionerCode = (info as ClinicInformationDental)?.PractitionerCode ?? (info as ClinicInformationExtendedHealthCare)?.PractitionerCode,
                PractitionerAssignmentAuth = (info as ClinicInformationDental)?.PractitionerAssignmentAuth ?? (info as ClinicInformationExtendedHealthCare)?.PractitionerAssignmentAuth,
                Address = info.AddressLine1 ?? contact?.AddressLine1,
                AddressLine1 = info.AddressLine1 ?? contact?.AddressLine1,
                AddressLine2 = info.AddressLine2 ?? contact?.AddressLine2,
                City = info.City ?? contact?.City,
                Province = info.Province.ToString(),
                PostalCode = info.PostalCode ?? contact?.PostalCode,
                Phone = info.PhoneNumber ?? contact?.PhoneNumber
            };
            list.Add(clinic);
        }

        // Each unpaid expense is paid from the HCSA: use-it-or-lose-it from the period the app shows (current, else past),
        // carry-forward plans from the previous period's funds first.
        static List<SubmitAClaimConfirmation> SubmitHcsa(Store store, Account m, List<SubmitHealthCareSpendingAccountClaim> items)
        {
            var u = m.Summary.IsHCSAAvailable && m.Unpaid != null ? m.Unpaid : throw ApiFault.Bad("This member has no Health Care Spending Account.");
            var result = new List<SubmitAClaimConfirmation>();
            foreach (var item in items)
            {
                var unpaid = u.ClaimList.FirstOrDefault(c => c.ClaimId == item.ClaimId && c.ClaimLineId == item.ClaimLineId)
                    ?? throw ApiFault.Bad($"Claim {item.ClaimId} line {item.ClaimLineId} has no unpaid amount.");
                var cob = Math.Max(item.CoordinationOfBenefitsAmount, 0);
                if (cob >= unpaid.UnpaidAmount && unpaid.UnpaidAmount > 0)
                {
                    throw ApiFault.Bad("The COB amount must be less than the unpaid amount.");
                }
                var periods = u.HCSARiskMethod == "USEORLOST" ? new[] { u.CurrentYearPeriod ?? u.PastYearPeriod } : new[] { u.PastYearPeriod, u.CurrentYearPeriod };
                var due = unpaid.UnpaidAmount - cob;
                decimal paid = 0;
                foreach (var p in periods.Where(p => p != null))
                {
                    var take = Math.Min(due - paid, p.BenefitPeriodFunds);
                    p.BenefitPeriodFunds -= take;
                    paid += take;
                }
                var remaining = new[] { u.CurrentYearPeriod, u.PastYearPeriod }.Where(p => p != null).Sum(p => p.BenefitPeriodFunds);
                var person = m.People().FirstOrDefault(p => m.NameOf(p) == unpaid.PatientName) ?? m.Person(m.Summary.InsuredDependentId);
                var claim = NewClaim(store, m, unpaid.ClaimTypeEnglishName, person.DepId);
                claim.ClaimStatusEnum = paid > 0 ? ClaimStatus.Approved : ClaimStatus.Rejected;
                claim.ExplanationOfBenefitsFileExists = true;
                claim.ClaimStatusDate = claim.SubmittedDate.ToString("s");
                claim.Lines.Add(new ClaimLine
                {
                    ServiceCode = unpaid.ClaimCode.Trim(),
                    ServiceCodeDescription = $"HCSA top-up of claim {unpaid.ClaimCode.Trim()}",
                    ServiceDate = unpaid.ServiceDate,
                    SubmitedAmmount = unpaid.UnpaidAmount,
                    HealthCareSpendingAccountPaymentAmmount = paid,
                    TotalPayAmmount = Store.Money(paid),
                    ExplanationOfBenefits = paid > 0
                        ? new List<ExplanationOfBenefits>
                        {
                            new ExplanationOfBenefits { ExplanationOfBenefitsCode = "CC10W", ExplanationOfBenefitsMessage = $"HCSA Amount Paid on this claim is {Store.Money(paid)}" },
                            new ExplanationOfBenefits { ExplanationOfBenefitsCode = "CC10S", ExplanationOfBenefitsMessage = $"HCSA Fund Remaining (Prior and Current Year) is {Store.Money(remaining)}." }
                        }
                        : new List<ExplanationOfBenefits> { new ExplanationOfBenefits { ExplanationOfBenefitsCode = "C2410", ExplanationOfBenefitsMessage = "There are no HCSA funds left for this benefit period." } }
                });
                store.NormalizeClaim(m, claim);
                u.ClaimList.Remove(unpaid);
                if (m.Hcsa.Count > 0 && paid > 0)
                {
                    var h = m.Hcsa[0];
                    h.AvailableFunds -= paid;
                    h.CurrentBalance -= paid;
                    h.PeriodBalance -= paid;
                    h.TotalClaimsPaidAmount += paid;
                    h.TransactionHistory.Insert(0, new TransactionHistory { Transaction = "Claim payment", TransactionDate = claim.SubmittedDate, ClaimNumber = claim.ClaimCode, TransDebit = paid, Balance = h.CurrentBalance });
                    var history = new ClaimsHistory { ClaimId = claim.ClaimId };
                    store.FillHistory(m, history);
                    h.ClaimsHistory.Insert(0, history);
                    m.Summary.HealthCareSpendingAccountBalance = Store.Money(h.AvailableFunds);
                }
                var confirmation = Confirmation(claim);
                confirmation.ClaimLines[0].CoordinationOfBenefitAmount = confirmation.ClaimLines[0].CoPayAmount = cob;
                confirmation.EligibleAmount = 0;
                confirmation.ClaimLines[0].EligibleAmount = 0;
                result.Add(confirmation);
            }
            return result;
        }

        // A photo/document claim: stored as a pending claim with its receipts and no lines until it is keyed in.
        public static object SubmitReceipts(Req r)
        {
            var m = r.Member;
            var store = r.Store;
            var q = r.Body<ClaimReceipt>();
            var person = m.Person(q.DependentId) ?? m.People().FirstOrDefault(p => int.TryParse(p.PatientId, out var id) && id == q.PatientId)
                ?? throw ApiFault.Bad("The patient is not covered by this plan.");
            if (q.Receipts == null || q.Receipts.Count == 0 || q.Receipts.Count > 6 || q.Receipts.Any(x => string.IsNullOrEmpty(x.Content) || string.IsNullOrEmpty(x.FileExtension)))
            {
                throw ApiFault.Bad("Send 1 to 6 receipts, each with its content and file extension.");
            }
            var isEhc = store.PlanBenefit(q.BenefitType) == null;
            var claim = NewClaim(store, m, isEhc ? "Extended Health Care" : q.BenefitType, person.DepId);
            claim.ClaimType = q.BenefitType;
            var n = 0;
            claim.Receipts = q.Receipts.Select(x => new ClaimReceiptItem
            {
                Id = ++n,
                FileName = x.FileName,
                FileLength = x.FileLength,
                Content = x.Content,
                FileExtension = x.FileExtension.TrimStart('.'),
                ContentType = x.ContentType
            }).ToList();
            store.NormalizeClaim(m, claim);
            var confirmation = Confirmation(claim);
            confirmation.ClaimLines = new List<ClaimLines>();
            return confirmation;
        }
    }
}
