/*
 * Builds the request paths and payloads for a member's claims: listing and detailing past claims,
 * reading unpaid health care spending account expenses, checking drug and dental codes, and
 * submitting new claims and receipts. Each method formats one of the path templates with
 * CurrentMemberId and its arguments, passes the result through ComposeUrl, and hands it to the
 * inherited Get or Post. The extended health, drug and dental submit methods each map a
 * SubmitNewClaimState into its own section of a SubmitAClaimRequest. They then share the private
 * SubmitClaim for the post. Health care spending account claims and receipts post from their own
 * methods, the former to the same submit path, because their result or body type differs.
 */
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.Services.Api
{
    /// <summary>
    /// Holds no state of its own beyond the path templates; every call reads CurrentMemberId at the
    /// moment it runs, so requests follow whichever member is current then.
    /// </summary>
    public class ClaimsApiService : PrinelorApiService
    {
        /// <summary>
        /// Relative path segments; the "{0}" placeholders take the member id, except in
        /// CLAIM_LINE_DETAILS_PATH, where it takes the claim id.
        /// </summary>
        private readonly string CLAIM_PATH = "claims";
        private readonly string CLAIM_LINE_DETAILS_PATH = "claimLines/{0}";
        private readonly string HCSA_UNPAID_CLAIMS_PATH = "submitaclaim/{0}/healthCareSpendingAccountUnpaidExpenses";
        private readonly string SUBMIT_CLAIM_PATH = "submitaclaim/{0}/submitaclaim";
        private readonly string DIN_VALIDATION_PATH = "submitaclaim/{0}/searchDrugByDrugIdentNumber";
        private readonly string DENTAL_PROCEDURE_CODE_VALIDATION_PATH = "submitaclaim/{0}/dentalexpenses";
        private readonly string DENTAL_TOOTH_CODE_VALIDATION_PATH = "submitaclaim/{0}/SearchDentalSegmentCode";
        private readonly string SUBMIT_CLAIM_RECEIPT_PATH = "submitaclaim/{0}/receipt";
        private readonly string EMAIL_CONFIRMATION_PATH = "submitaclaim/{0}/email";

        /// <summary>
        /// Packs every filter field into the path in a fixed order, so a filter value that is null
        /// or empty leaves an empty segment between slashes rather than dropping out.
        /// </summary>
        public Task<Claims> GetClaims(ClaimFilterDetails cfd)
        {
            // Dates use the "O" round-trip format, which keeps the time and offset; page number 2
            // with page size 20 yields ".../2/20/..." before the benefit, dependent and status
            // segments.
            var path = $"{CLAIM_PATH}/{CurrentMemberId}/{cfd.StartDate.ToString("O")}/{cfd.EndDate.ToString("O")}/{cfd.PageNumber}/{cfd.PageSize}/{cfd.BenefitId}/{cfd.DependentId}/{cfd.ClaimStatus}?onlyReceipts={cfd.ReceiptsOnly}";
            path = ComposeUrl(path);
            return Get<Claims>(path);
        }

        /// <summary>
        /// Fetches one claim's lines; claim id 42 becomes "claims/{member}/claimLines/42" before
        /// ComposeUrl.
        /// </summary>
        public Task<ClaimDetail> GetClaimDetail(int claimId)
        {
            var path = $"{CLAIM_PATH}/{CurrentMemberId}/{String.Format(CLAIM_LINE_DETAILS_PATH, claimId)}";
            path = ComposeUrl(path);
            // Uses Post with no body rather than Get, unlike GetClaims.
            return Post<ClaimDetail>(path);
        }

        /// <summary>
        /// Reads the unpaid expenses that can be claimed against the health care spending account,
        /// filtered and paged.
        /// </summary>
        public Task<HealthCareSpendingAccountTopupClaims> GetHcsaDetails(HcsaClaimFilter filter)
        {
            var path = string.Format(HCSA_UNPAID_CLAIMS_PATH, CurrentMemberId);

            // Segment order here is patient, type, start, end, then page size before page number,
            // the reverse of GetClaims.
            path = $"{path}/{filter.PatientNameForApi}/{filter.ClaimTypeForApi}/{filter.StartDateForFilterApi}/{filter.EndDateForFilterApi}/{filter.PageSize}/{filter.PageNumber}";

            path = ComposeUrl(path);

            return Get<HealthCareSpendingAccountTopupClaims>(path);
        }

        /// <summary>
        /// The DIN is appended as a raw path segment with no escaping, so a value containing "/"
        /// would change the path.
        /// </summary>
        public Task<SearchDrugByDrugIdentNumber> ValidateDin(string din)
        {
            var path = ComposeUrl($"{String.Format(DIN_VALIDATION_PATH, CurrentMemberId)}/{din}");
            return Get<SearchDrugByDrugIdentNumber>(path);
        }

        /// <summary>
        /// Looks up a dental procedure code the same way, as the last path segment.
        /// </summary>
        public Task<DentalExpenses> ValidateDentalProcedureCode(string code)
        {
            var path = ComposeUrl($"{String.Format(DENTAL_PROCEDURE_CODE_VALIDATION_PATH, CurrentMemberId)}/{code}");
            return Get<DentalExpenses>(path);
        }

        /// <summary>
        /// Sends the tooth and procedure codes together in the body rather than the path; the
        /// returned Task carries no result, so the outcome shows only as success or failure.
        /// </summary>
        public Task ValidateToothCode(string toothCode, string procedureCode)
        {
            var path = ComposeUrl($"{String.Format(DENTAL_TOOTH_CODE_VALIDATION_PATH, CurrentMemberId)}");
            var request = new SearchDentalSegmentCodeRequest { DentalProcCode = procedureCode, SegmentCode = toothCode };
            return Post(path, request);
        }

        /// <summary>
        /// Asks for a confirmation email covering the given claim reference numbers; the member id
        /// goes both in the path and in the body.
        /// </summary>
        public Task RequestEmail(List<int> referenceNumbers)
        {
            var path = ComposeUrl($"{String.Format(EMAIL_CONFIRMATION_PATH, CurrentMemberId)}");
            var request = new RequestClaimEmail { ClaimIds = referenceNumbers, MemberId = CurrentMemberId };
            return Post(path, request);
        }

        /// <summary>
        /// Shared by the three single-claim submit methods; the request carries exactly one filled
        /// parameter section and one confirmation is expected back.
        /// </summary>
        private Task<SubmitAClaimConfirmation> SubmitClaim(SubmitAClaimRequest data)
        {
            var path = string.Format(SUBMIT_CLAIM_PATH, CurrentMemberId);
            path = ComposeUrl(path);

            return Post<SubmitAClaimConfirmation>(path, data);
        }

        /// <summary>
        /// Every Clinic, SelectedClinic and SelectedDependent reference below is dereferenced
        /// without a null check, so the state must be fully chosen before this is called or a
        /// NullReferenceException is thrown.
        /// </summary>
        public Task<SubmitAClaimConfirmation> SubmitEhcClaim(SubmitNewClaimState claimState)
        {
            // UseHcsaForUnpaid falls back to its type's default when unset. The total comes from
            // the line items, which are cloned one by one for submission.
            var claimToSend = new SubmitAClaimRequest
            {
                EHCParameters = new SubmitExtendedHealthCareClaim
                {
                    ClaimCommonInfo = new ClaimCommonInfo
                    {
                        PayFromHealthCareSpendingAccount = claimState.UseHcsaForUnpaid.GetValueOrDefault(),
                        Language = LocalizationService.CurrentLocale
                    },
                    IsNewClinic = !claimState.IsPreviouslyUsedClinic,
                    ClinicType = claimState.SelectedServiceType.BenefitCategory.NameEnglish,
                    PatientId = claimState.SelectedDependent.Dependent.PatientId,
                    TotalAmount = claimState.ExtendedHealthCareLineItems.Total(),
                    ExtendedHealthCareLines = claimState.ExtendedHealthCareLineItems.Select(x => x.Item.CloneForSubmission()).ToList(),
                    ContactInformation = new ContactInformation
                    {
                        AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                        AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                        City = claimState.SelectedClinic.Clinic.City,
                        PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                        PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                        Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province)
                    }
                }
            };

            // Exactly one of the two clinic sections is filled, chosen by the service type's
            // category; ClinicType above also comes from the service type, whereas drug and dental
            // claims take it from SelectedBenefit.
            if (claimState.SelectedServiceType.BenefitCategory.IsOtherExtendedHealth())
            {
                // The other extended health section carries a clinic name. It has no practitioner
                // or provider fields.
                claimToSend.EHCParameters.ClinicInformationOtherExtendedHealthCare = new ClinicInformationOtherExtendedHealthCare
                {
                    AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                    AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                    City = claimState.SelectedClinic.Clinic.City,
                    ClinicId = claimState.SelectedClinic.Clinic.ClinicId,
                    ClinicName = claimState.SelectedClinic.Clinic.ClinicName,
                    PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                    PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                    RegistrationNumber = claimState.SelectedClinic.Clinic.RegistrationNumber,
                    Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province)
                };
            }
            else
            {
                // The regular section carries the practitioner's first and last name plus provider
                // and practitioner codes and assignment flags instead of a clinic name.
                claimToSend.EHCParameters.ClinicInformationExtendedHealthCare = new ClinicInformationExtendedHealthCare
                {
                    AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                    AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                    City = claimState.SelectedClinic.Clinic.City,
                    ClinicId = claimState.SelectedClinic.Clinic.ClinicId,
                    FirstName = claimState.SelectedClinic.Clinic.FirstName,
                    LastName = claimState.SelectedClinic.Clinic.LastName,
                    PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                    PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                    PractitionerAssignmentAuth = claimState.SelectedClinic.Clinic.PractitionerAssignmentAuth,
                    PractitionerCode = claimState.SelectedClinic.Clinic.PractitionerCode,
                    ProviderAssignmentAuth = claimState.SelectedClinic.Clinic.ProviderAssignmentAuth,
                    ProviderCode = claimState.SelectedClinic.Clinic.ProviderCode,
                    Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province),
                    RegistrationNumber = claimState.SelectedClinic.Clinic.RegistrationNumber,
                };
            }

            // Province is parsed with Enum.Parse in each section, which is case-sensitive and
            // throws for a null or unrecognized province string before anything is sent.
            return SubmitClaim(claimToSend);
        }

        /// <summary>
        /// Same shape as the extended health submit, but fills DrugParameters and always includes
        /// the drug clinic section.
        /// </summary>
        internal Task<SubmitAClaimConfirmation> SubmitDrugClaim(SubmitNewClaimState claimState)
        {
            // The pharmacy name is the clinic name, stored twice: in ClinicInformationDrug and as
            // PharmacyName.
            var claimToSend = new SubmitAClaimRequest
            {
                DrugParameters = new SubmitDrugClaim
                {
                    ClaimCommonInfo = new ClaimCommonInfo
                    {
                        PayFromHealthCareSpendingAccount = claimState.UseHcsaForUnpaid.GetValueOrDefault(),
                        Language = LocalizationService.CurrentLocale
                    },
                    IsNewClinic = !claimState.IsPreviouslyUsedClinic,
                    ClinicType = claimState.SelectedBenefit.BenefitType.NameEnglish,
                    PatientId = claimState.SelectedDependent.Dependent.PatientId,
                    TotalAmount = claimState.DrugClaimLineItems.Total(),
                    DrugClaimLines = claimState.DrugClaimLineItems.Select(x => x.Item.CloneForSubmission()).ToList(),
                    ContactInformation = new ContactInformation
                    {
                        AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                        AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                        City = claimState.SelectedClinic.Clinic.City,
                        PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                        PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                        Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province)
                    },
                    ClinicInformationDrug = new ClinicInformationDrug
                    {
                        AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                        AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                        City = claimState.SelectedClinic.Clinic.City,
                        ClinicId = claimState.SelectedClinic.Clinic.ClinicId,
                        ClinicName = claimState.SelectedClinic.Clinic.ClinicName,
                        PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                        PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                        ProviderAssignmentAuth = claimState.SelectedClinic.Clinic.ProviderAssignmentAuth,
                        ProviderCode = claimState.SelectedClinic.Clinic.ProviderCode,
                        Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province),
                        RegistrationNumber = claimState.SelectedClinic.Clinic.RegistrationNumber,
                    },
                    PharmacyName = claimState.SelectedClinic.Clinic.ClinicName
                }
            };

            return SubmitClaim(claimToSend);
        }

        /// <summary>
        /// Fills DentalParameters; its clinic section has both provider and practitioner fields but
        /// no clinic name.
        /// </summary>
        internal Task<SubmitAClaimConfirmation> SubmitDentalClaim(SubmitNewClaimState claimState)
        {
            var claimToSend = new SubmitAClaimRequest
            {
                DentalParameters = new SubmitDentalClaim
                {
                    ClaimCommonInfo = new ClaimCommonInfo
                    {
                        PayFromHealthCareSpendingAccount = claimState.UseHcsaForUnpaid.GetValueOrDefault(),
                        Language = LocalizationService.CurrentLocale
                    },
                    IsNewClinic = !claimState.IsPreviouslyUsedClinic,
                    ClinicType = claimState.SelectedBenefit.BenefitType.NameEnglish,
                    PatientId = claimState.SelectedDependent.Dependent.PatientId,
                    TotalAmount = claimState.DentalClaimLineItems.Total(),
                    DentalClaimLines = claimState.DentalClaimLineItems.Select(x => x.Item.CloneForSubmission()).ToList(),
                    ContactInformation = new ContactInformation
                    {
                        AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                        AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                        City = claimState.SelectedClinic.Clinic.City,
                        PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                        PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                        Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province)
                    },
                    ClinicInformationDental = new ClinicInformationDental
                    {
                        AddressLine1 = claimState.SelectedClinic.Clinic.Address ?? claimState.SelectedClinic.Clinic.AddressLine1,
                        AddressLine2 = claimState.SelectedClinic.Clinic.AddressLine2,
                        City = claimState.SelectedClinic.Clinic.City,
                        ClinicId = claimState.SelectedClinic.Clinic.ClinicId,
                        PhoneNumber = claimState.SelectedClinic.Clinic.Phone,
                        PostalCode = claimState.SelectedClinic.Clinic.PostalCode,
                        ProviderAssignmentAuth = claimState.SelectedClinic.Clinic.ProviderAssignmentAuth,
                        ProviderCode = claimState.SelectedClinic.Clinic.ProviderCode,
                        Province = (Province)Enum.Parse(typeof(Province), claimState.SelectedClinic.Clinic.Province),
                        RegistrationNumber = claimState.SelectedClinic.Clinic.RegistrationNumber,
                        FirstName = claimState.SelectedClinic.Clinic.FirstName,
                        LastName = claimState.SelectedClinic.Clinic.LastName,
                        PractitionerAssignmentAuth = claimState.SelectedClinic.Clinic.PractitionerAssignmentAuth,
                        PractitionerCode = claimState.SelectedClinic.Clinic.PractitionerCode,
                    }
                }
            };

            return SubmitClaim(claimToSend);
        }

        /// <summary>
        /// Posts to the same submit path as SubmitClaim but expects a list of confirmations, so it
        /// builds the path itself rather than going through SubmitClaim.
        /// </summary>
        internal Task<List<SubmitAClaimConfirmation>> SubmitHcsaClaim(SubmitNewClaimState submitNewClaimState)
        {
            // The selected expenses are converted by ConvertForSubmission; no patient, clinic or
            // line data from the state is used here.
            var claimToSend = new SubmitAClaimRequest
            {
                HCSAParameters = submitNewClaimState.SelectedHcsaClaims.ConvertForSubmission()
            };

            var path = string.Format(SUBMIT_CLAIM_PATH, CurrentMemberId);
            path = ComposeUrl(path);

            return Post<List<SubmitAClaimConfirmation>>(path, claimToSend);
        }

        /// <summary>
        /// Sends receipts on their own to the receipt path, outside the line-item claim body.
        /// </summary>
        internal Task<SubmitAClaimConfirmation> SubmitReceipts(SubmitNewClaimState submitNewClaimState)
        {
            // HasCob is read with .Value, so an unset value throws InvalidOperationException here.
            // PatientId is parsed with int.Parse, which throws FormatException for a non-numeric
            // id.
            var receipts = new ClaimReceipt
            {
                BenefitType = submitNewClaimState.SelectedBenefit.BenefitType.NameEnglish,

                DependentId = submitNewClaimState.SelectedDependent.Dependent.DepId,
                HasCob = submitNewClaimState.HasCob.Value,
                PatientId = int.Parse(submitNewClaimState.SelectedDependent.Dependent.PatientId),
                Receipts = submitNewClaimState.Receipts.CloneForSubmission(),
                UseHcsa = submitNewClaimState.UseHcsaForUnpaid.GetValueOrDefault()
            };

            // For extended health care the benefit type set above is replaced: with the chosen
            // service category's English name, or with a fixed label when no service type was
            // chosen.
            if (submitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
            {
                if (submitNewClaimState.SelectedServiceType == null)
                {
                    // Example: an extended health care benefit with SelectedServiceType null sends
                    // BenefitType "EHC Non Web Service".
                    receipts.BenefitType = "EHC Non Web Service";
                }
                else
                {
                    receipts.BenefitType = submitNewClaimState.SelectedServiceType.BenefitCategory.NameEnglish;
                }
            }

            // Other benefit types keep the English benefit type name assigned in the initializer.
            var path = string.Format(SUBMIT_CLAIM_RECEIPT_PATH, CurrentMemberId);
            path = ComposeUrl(path);

            return Post<SubmitAClaimConfirmation>(path, receipts);
        }
    }
}
