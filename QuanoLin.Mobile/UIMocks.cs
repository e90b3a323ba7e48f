/*
 * Builds Xamarin.Forms pages from the claim-submission flow with fixed data already in place, so
 * that a given screen opens showing a known claim. Each public static method writes the shared
 * ApplicationState singleton and then constructs the view. The singleton gets a new
 * SubmitNewClaimState, and the confirmation builders also get a freshly deserialized
 * MemberSummary. Confirmation views are also handed a result that the nested
 * ClaimConfirmationMockData class builds from single-quoted JSON constants. All builders assign
 * the same singleton, so each call replaces the claim state left by the previous one. Some
 * builders read MemberSummary or BenefitTypes from the singleton instead of setting them, so that
 * data must already be loaded before they run.
 */
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa;
using Newtonsoft.Json;
using SymeFen.Mobile.Core.Manager;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace QuanoLin.Mobile
{
    /// <summary>
    /// Entry points return a ready-built Page. None of them take input except the hasCob flag on
    /// the two carry-forward builders, and every one of them overwrites SubmitNewClaimState before
    /// constructing its view.
    /// </summary>
    public static class UIMocks
    {
        /// <summary>
        /// Member profile JSON in single quotes, which Json.NET's reader accepts. The
        /// confirmation-page builders deserialize it into a brand-new MemberSummary on every call,
        /// so any change a view made to the previous summary is discarded when the next page is
        /// built.
        /// </summary>
        const string DEFAULT_MEMBER_SUMMARY = "{'memberSummary':{'id':'jdoe','firstName':'John','middleName':'Michael','lastName':'Doe','birthDate':'1961 - 03 - 17T00: 00:00','address':{'id':0,'addressLine1':'100 Sample Road','addressLine2':'','addressLine3':'','city':'Exampleville','province':'NB','postalCode':'A1A 1A1'},'phones':'','officePhone':'','email':'member@mail.example','certificateNumber':'10339','status':'Active','hiredDate':'2004 - 05 - 17T00: 00:00','coverageEffectiveDate':'2015 - 07 - 01T00: 00:00','coverageExpiryDate':'9999 - 12 - 31T00: 00:00','preferedLanguage':'English','isHCSAAvailable':false,'isResourceAvailable':true,'isWebSubmitAccess':true,'patientId':'001','dependents':[{'depId':687039,'firstName':'Jack','lastName':'Doe','relationship':'Child Disabled Dependent','birthDate':'1996 - 04 - 09T00: 00:00','patientId':'002','isConsentRequired':true,'status':'Active'},{'depId':687040,'firstName':'Jane','lastName':'Doe','relationship':'Child Minor','birthDate':'2000 - 04 - 20T00: 00:00','patientId':'003','isConsentRequired':true,'status':'Active'}],'memberResources':{'benefitSatement':false,'booklet':false,'dentalClaimForm':false,'drugClaimForm':false,'extendedHealthCareClaimForm':false,'other':false,'travel':false,'genericDocuments':true},'healthCareSpendingAccountBalance':'0.00','bankingInformation':{'accountNumber':'1231123123123131','bankNumber':'123','bankTransitNumber':'12312','currency':'Canadian Dollar'},'relationship':'Member','insuredDependentId':687038,'isPensionAvailable':false,'policyNumber':'165578','policyName':'Example Benefit Trust - Sample Group Plan'}}";

        /// <summary>
        /// Holds the claim-result JSON and exposes it as typed SubmitAClaimConfirmation values. It
        /// is private, so only the UIMocks builders reach it. Its properties either parse one of
        /// the constants below or construct a confirmation directly in code with round amounts.
        /// </summary>
        private static class ClaimConfirmationMockData
        {
            /// <summary>
            /// JSON array of five approved claims that share one sessionId, each with a single line
            /// paying 0.01 from HCSA. Because the top level is an array, it must go through
            /// FromJsonForHcsa; FromJson would fail on it. The claim codes keep their trailing
            /// spaces, because Json.NET does not trim string values.
            /// </summary>
            const string HcsaCarryForwardBalanceConfirmation = "[{'claimCode':'W00331712           ','referenceNumber':'W00331712           ','claimId':'8829444','claimStatus':'Approved','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':20.39,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.01,'planPaid':0.00,'serviceCode':'00015229            ','status':'Approved','submitAmount':64.54,'totalPaid':0.01,'explanationOfBenefits':[{'code':'NX002','message':'Duplicate Prescription'},{'code':'CC10W','message':'HCSA Amount Paid on this claim is 0.01'},{'code':'CC10S','message':'HCSA Fund Remaining (Prior and Current Year) is  935.18.'}],'serviceCodeDescription':'AVENTYL 10 MG CAPSULE'}],'paidAmount':0.01,'paidByHCSA':0.01,'sessionId':'2568715F-E9AE-4173-809F-02B8B47BD43B','statusRsn':'0','submittedAmount':64.54},{'claimCode':'W00331713           ','referenceNumber':'W00331713           ','claimId':'8829445','claimStatus':'Approved','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':62.55,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.01,'planPaid':0.00,'serviceCode':'02319012            ','status':'Approved','submitAmount':122.11,'totalPaid':0.01,'explanationOfBenefits':[{'code':'NX002','message':'Duplicate Prescription'},{'code':'CC10W','message':'HCSA Amount Paid on this claim is 0.01'},{'code':'CC10S','message':'HCSA Fund Remaining (Prior and Current Year) is  935.17.'}],'serviceCodeDescription':'DOVOBET 50 MCG-0.5 MG/GRAM GEL'}],'paidAmount':0.01,'paidByHCSA':0.01,'sessionId':'2568715F-E9AE-4173-809F-02B8B47BD43B','statusRsn':'0','submittedAmount':122.11},{'claimCode':'W00331714           ','referenceNumber':'W00331714           ','claimId':'8829446','claimStatus':'Approved','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':76.56,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.01,'planPaid':0.00,'serviceCode':'02280248            ','status':'Approved','submitAmount':149.41,'totalPaid':0.01,'explanationOfBenefits':[{'code':'NX002','message':'Duplicate Prescription'},{'code':'CC10W','message':'HCSA Amount Paid on this claim is 0.01'},{'code':'CC10S','message':'HCSA Fund Remaining (Prior and Current Year) is  935.16.'}],'serviceCodeDescription':'TESTIM 50 MG/5 GRAM (1%) GEL'}],'paidAmount':0.01,'paidByHCSA':0.01,'sessionId':'2568715F-E9AE-4173-809F-02B8B47BD43B','statusRsn':'0','submittedAmount':149.41},{'claimCode':'W00331715           ','referenceNumber':'W00331715           ','claimId':'8829447','claimStatus':'Approved','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':7.85,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.01,'planPaid':0.00,'serviceCode':'02295318            ','status':'Approved','submitAmount':26.21,'totalPaid':0.01,'explanationOfBenefits':[{'code':'NX002','message':'Duplicate Prescription'},{'code':'CC10W','message':'HCSA Amount Paid on this claim is 0.01'},{'code':'CC10S','message':'HCSA Fund Remaining (Prior and Current Year) is  935.15.'}],'serviceCodeDescription':'APO-ATORVASTATIN 80 MG TABLET'}],'paidAmount':0.01,'paidByHCSA':0.01,'sessionId':'2568715F-E9AE-4173-809F-02B8B47BD43B','statusRsn':'0','submittedAmount':26.21},{'claimCode':'W00331716           ','referenceNumber':'W00331716           ','claimId':'8829448','claimStatus':'Approved','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':19.39,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.01,'planPaid':0.00,'serviceCode':'02400553            ','status':'Approved','submitAmount':38.02,'totalPaid':0.01,'explanationOfBenefits':[{'code':'NX002','message':'Duplicate Prescription'},{'code':'CC10W','message':'HCSA Amount Paid on this claim is 0.01'},{'code':'CC10S','message':'HCSA Fund Remaining (Prior and Current Year) is  935.14.'}],'serviceCodeDescription':'CLOPIDOGREL 75 MG TABLET'}],'paidAmount':0.01,'paidByHCSA':0.01,'sessionId':'2568715F-E9AE-4173-809F-02B8B47BD43B','statusRsn':'0','submittedAmount':38.02}]";
            /// <summary>
            /// JSON array of three claims: the first two are Rejected with zero amounts and an
            /// empty serviceCodeDescription, and the third is Approved with paidHCSAAmount 0.01. It
            /// shows a mixed outcome within one HCSA submission and is parsed as a list.
            /// </summary>
            const string HcsaLoseUseConfirmation = "[{'claimCode':'W00331574           ','referenceNumber':'W00331574           ','claimId':'8829302','claimStatus':'Rejected','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':0.00,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.00,'planPaid':0.00,'serviceCode':'13401               ','status':'Rejected','submitAmount':29.00,'totalPaid':0.00,'explanationOfBenefits':[{'code':'C2405','message':'Received Date exceeds claiming period limit.'}],'serviceCodeDescription':''}],'paidAmount':0.00,'paidByHCSA':0.00,'sessionId':'2721A705-8F8F-4F2E-AA82-2A22A12201F6','statusRsn':'0','submittedAmount':29.00},{'claimCode':'W00331575           ','referenceNumber':'W00331575           ','claimId':'8829303','claimStatus':'Rejected','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':0.00,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.00,'planPaid':0.00,'serviceCode':'13401               ','status':'Rejected','submitAmount':29.00,'totalPaid':0.00,'explanationOfBenefits':[{'code':'C2405','message':'Received Date exceeds claiming period limit.'}],'serviceCodeDescription':''}],'paidAmount':0.00,'paidByHCSA':0.00,'sessionId':'2721A705-8F8F-4F2E-AA82-2A22A12201F6','statusRsn':'0','submittedAmount':29.00},{'claimCode':'W00331576           ','referenceNumber':'W00331576           ','claimId':'8829304','claimStatus':'Approved','eligibleAmount':0.00,'claimLines':[{'coordinationOfBenefitAmount':6.19,'claimLineId':1,'dependentAmount':0.00,'dependentPercentage':0.0,'coPayAmount':0.00,'deductibleAmount':0.00,'eligibleAmount':0.00,'paidHCSAAmount':0.01,'planPaid':0.00,'serviceCode':'11101               ','status':'Approved','submitAmount':31.00,'totalPaid':0.01,'explanationOfBenefits':[{'code':'NX009','message':'Procedure was previously paid.'},{'code':'CC10W','message':'HCSA Amount Paid on this claim is 0.01'},{'code':'CC10S','message':'HCSA Fund Remaining (Prior and Current Year) is  512.30.'}],'serviceCodeDescription':'Polishing                                                                       '}],'paidAmount':0.01,'paidByHCSA':0.01,'sessionId':'2721A705-8F8F-4F2E-AA82-2A22A12201F6','statusRsn':'0','submittedAmount':31.00}]";
            /// <summary>
            /// Carries only identifiers and status. It has no amount or claimLines keys, so after
            /// deserialization those properties keep whatever values SubmitAClaimConfirmation gives
            /// them on construction rather than any value from this text.
            /// </summary>
            const string PhotoUploadPending = "{'referenceNumber':'W00330907           ','claimCode':'W00330907           ','claimId':'8828622','status':'Pending','claimStatus':'Pending'}";
            const string DrugApproved = "{'claimCode':'W00330906','referenceNumber':'W00330906','claimId':'8828621','claimStatus':'Approved','eligibleAmount':34.1,'claimLines':[{'coordinationOfBenefitAmount':0,'claimLineId':1,'dependentAmount':6.82,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':34.1,'paidHCSAAmount':0,'planPaid':27.28,'serviceCode':'02318059','status':'Approved','submitAmount':112,'totalPaid':27.28,'explanationOfBenefits':[{'code':'C5329','message':'Price has been reduced to maximum allowed.'},{'code':'C530K','message':'Professional Fee reduced to maximum allowed.'}],'serviceCodeDescription':'APO-ATOMOXETINE 40 MG CAPSULE'},{'coordinationOfBenefitAmount':0,'claimLineId':2,'dependentAmount':6.82,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':34.1,'paidHCSAAmount':0,'planPaid':27.28,'serviceCode':'02318059','status':'Rejected','submitAmount':112,'totalPaid':27.28,'explanationOfBenefits':[],'serviceCodeDescription':'APO-ATOMOXETINE 40 MG CAPSULE'}],'paidAmount':27.28,'paidByHCSA':0,'sessionId':'8D910C30-E40B-4F3B-8C55-B8814AD41494','statusRsn':'0','submittedAmount':112}";
            /// <summary>
            /// Single rejected line: every paid amount is 0 against a submitAmount of 50, and one
            /// explanation entry gives the reason code and message.
            /// </summary>
            const string EhcRejected = "{'claimCode':'W00330903','referenceNumber':'W00330903','claimId':'8828618','claimStatus':'Rejected','eligibleAmount':0,'claimLines':[{'coordinationOfBenefitAmount':0,'claimLineId':1,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':0,'paidHCSAAmount':0,'planPaid':0,'serviceCode':'ACCUPTHRPY','status':'Rejected','submitAmount':50,'totalPaid':0,'explanationOfBenefits':[{'code':'NX048','message':'Duplicate Service'}],'serviceCodeDescription':'Acupuncture Therapy/Treatment'}],'paidAmount':0,'paidByHCSA':0,'sessionId':'8D910C30-E40B-4F3B-8C55-B8814AD41494','statusRsn':'0','submittedAmount':50}";
            /// <summary>
            /// Coordination-of-benefit case: submitAmount 50 less coordinationOfBenefitAmount 20
            /// gives planPaid 30, the same as the claim's paidAmount 30.
            /// </summary>
            const string EhcOtherCobApproved = "{'claimCode':'W00330904','referenceNumber':'W00330904','claimId':'8828619','claimStatus':'Approved','eligibleAmount':50,'claimLines':[{'coordinationOfBenefitAmount':20,'claimLineId':1,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':50,'paidHCSAAmount':0,'planPaid':30,'serviceCode':'AMBUGRND','status':'Approved','submitAmount':50,'totalPaid':30,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Ground                                                                '}],'paidAmount':30,'paidByHCSA':0,'sessionId':'8D910C30-E40B-4F3B-8C55-B8814AD41494','statusRsn':'0','submittedAmount':50}";
            /// <summary>
            /// Two lines, each with eligibleAmount 50, dependentAmount 10 and planPaid 40 (50 − 10
            /// = 40). The claim-level paidAmount 40 and submittedAmount 50 equal one line's values
            /// rather than the sum of both lines.
            /// </summary>
            const string DentalApproved = "{'claimCode':'W00330905','referenceNumber':'W00330905','claimId':'8828620','claimStatus':'Approved','eligibleAmount':50,'claimLines':[{'coordinationOfBenefitAmount':0,'claimLineId':1,'dependentAmount':10,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':50,'paidHCSAAmount':0,'planPaid':40,'serviceCode':'11111','status':'Approved','submitAmount':50,'totalPaid':40,'explanationOfBenefits':[],'serviceCodeDescription':'Scaling                                                                         '},{'coordinationOfBenefitAmount':0,'claimLineId':2,'dependentAmount':10,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':50,'paidHCSAAmount':0,'planPaid':40,'serviceCode':'11111','status':'Rejected','submitAmount':50,'totalPaid':40,'explanationOfBenefits':[],'serviceCodeDescription':'Scaling                                                                         '}],'paidAmount':40,'paidByHCSA':0,'sessionId':'8D910C30-E40B-4F3B-8C55-B8814AD41494','statusRsn':'0','submittedAmount':50}";
            /// <summary>
            /// Pending claim with one line of submitAmount 650 and nothing paid, carrying a long
            /// explanation message; the page built from it is where long explanation text gets
            /// rendered.
            /// </summary>
            const string DentalPending = "{'claimCode':'W00331071','referenceNumber':'W00331071','claimId':'8828790','claimStatus':'Pending','eligibleAmount':0,'claimLines':[{'coordinationOfBenefitAmount':0,'claimLineId':1,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':0,'paidHCSAAmount':0,'planPaid':0,'serviceCode':'80000','status':'Pending','submitAmount':650,'totalPaid':0,'explanationOfBenefits':[{'code':'C4805','message':'Before we can consider this treatment, we will require x-rays and/or a letter of expertise indicating the necessity of the treatment. For dentures, please indicate if initial or replacement  appliance. If initial, indicate tooth numbers/extraction dates of teeth  being replaced. If replacement, indicate placement date of previous appliance.'}],'serviceCodeDescription':'Orthodontic Category                                                            '}],'paidAmount':0,'paidByHCSA':0,'sessionId':'E5D20D37-0162-484F-A19B-0E982497BC9C','statusRsn':'0','submittedAmount':650}";
            /// <summary>
            /// claimStatus 'Pending' together with statusRsn '15'; AuditedConfirmation uses the
            /// same pairing in code. Seven lines of 10 each add up to 70, which matches both
            /// submittedAmount and paidAmount at claim level.
            /// </summary>
            const string DentalAudited = "{'claimCode':'W00331073','referenceNumber':'W00331073','claimId':'8828792','claimStatus':'Pending','eligibleAmount':70,'claimLines':[{'coordinationOfBenefitAmount':0,'claimLineId':1,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '},{'coordinationOfBenefitAmount':0,'claimLineId':2,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '},{'coordinationOfBenefitAmount':0,'claimLineId':3,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '},{'coordinationOfBenefitAmount':0,'claimLineId':4,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '},{'coordinationOfBenefitAmount':0,'claimLineId':5,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '},{'coordinationOfBenefitAmount':0,'claimLineId':6,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '},{'coordinationOfBenefitAmount':0,'claimLineId':7,'dependentAmount':0,'dependentPercentage':0,'coPayAmount':0,'deductibleAmount':0,'eligibleAmount':10,'paidHCSAAmount':0,'planPaid':10,'serviceCode':'AMBUAIR','status':'Pending','submitAmount':10,'totalPaid':0,'explanationOfBenefits':[],'serviceCodeDescription':'Ambulance Air                                                                   '}],'paidAmount':70,'paidByHCSA':0,'sessionId':'205063D6-736F-409A-8987-D6349F37655F','statusRsn':'15','submittedAmount':70}";

            /// <summary>
            /// Every getter here parses its constant on each read, so two reads return two separate
            /// objects and a view that mutates one does not affect the next page built. Used by
            /// ClaimConfirmationEHCNonOtherRejected.
            /// </summary>
            public static SubmitAClaimConfirmation EHCRejectedClaim {
                get {
                    return FromJson(EhcRejected);
                }
            }

            /// <summary>
            /// Backs ClaimConfirmationEHCOtherApproved with the claim whose line carries a
            /// coordination-of-benefit amount.
            /// </summary>
            public static SubmitAClaimConfirmation EHCOtherCobApprovedClaim {
                get {
                    return FromJson(EhcOtherCobApproved);
                }
            }

            /// <summary>
            /// Backs ClaimConfirmationDentalClaimApproved, the two-line dental result.
            /// </summary>
            public static SubmitAClaimConfirmation DentalApprovedClaim {
                get {
                    return FromJson(DentalApproved);
                }
            }

            /// <summary>
            /// Backs ClaimConfirmationDentalClaimPending.
            /// </summary>
            public static SubmitAClaimConfirmation DentalPendingClaim {
                get {
                    return FromJson(DentalPending);
                }
            }

            /// <summary>
            /// Backs ClaimConfirmationDentalClaimAudited, the Pending claim carrying statusRsn
            /// '15'.
            /// </summary>
            public static SubmitAClaimConfirmation DentalAuditedClaim {
                get {
                    return FromJson(DentalAudited);
                }
            }
            /// <summary>
            /// Backs ClaimConfirmationDrugClaimApproved.
            /// </summary>
            public static SubmitAClaimConfirmation DrugApprovedClaim {
                get {
                    return FromJson(DrugApproved);
                }
            }

            /// <summary>
            /// Backs ClaimConfirmationPhotoUploadPending, which takes the result with identifiers
            /// and status only.
            /// </summary>
            public static SubmitAClaimConfirmation PhotoUploadPendingClaim {
                get {
                    return FromJson(PhotoUploadPending);
                }
            }

            /// <summary>
            /// Returns a list because ClaimConfirmationHcsaView takes several confirmations at
            /// once. Used by TestHcsaUserItOrLostItConfirmation.
            /// </summary>
            public static List<SubmitAClaimConfirmation> HcsaUseLoseClaim {
                get {
                    return FromJsonForHcsa(HcsaLoseUseConfirmation);
                }
            }

            /// <summary>
            /// List counterpart for TestHcsaCarryForwardBalanceConfirmation, parsed from the
            /// five-claim array.
            /// </summary>
            public static List<SubmitAClaimConfirmation> HcsaCarryForwardBalanceClaim {
                get {
                    return FromJsonForHcsa(HcsaCarryForwardBalanceConfirmation);
                }
            }

            /// <summary>
            /// Built in code rather than from JSON, so it has no claim lines or session values. The
            /// four in-code confirmations share the same amounts (100, 200, 300) and claim code,
            /// and differ only in status fields.
            /// </summary>
            public static SubmitAClaimConfirmation ApprovedConfirmation {
                get {
                    return new SubmitAClaimConfirmation { PaidAmount = 100, PaidByHCSA = 200, SubmittedAmount = 300, ClaimStatus = "Approved", ClaimCode = "WT-129340" };
                }
            }

            public static SubmitAClaimConfirmation PendingConfirmation {
                get {
                    return new SubmitAClaimConfirmation { PaidAmount = 100, PaidByHCSA = 200, SubmittedAmount = 300, ClaimStatus = "Pending", ClaimCode = "WT-129340" };
                }
            }

            /// <summary>
            /// Differs from PendingConfirmation only by StatusRsn "15", the same status-plus-reason
            /// pairing used in the DentalAudited JSON.
            /// </summary>
            public static SubmitAClaimConfirmation AuditedConfirmation {
                get {
                    return new SubmitAClaimConfirmation { PaidAmount = 100, PaidByHCSA = 200, SubmittedAmount = 300, ClaimStatus = "Pending", ClaimCode = "WT-129340", StatusRsn = "15" };
                }
            }

            /// <summary>
            /// Same figures as ApprovedConfirmation with ClaimStatus set to "Rejected".
            /// </summary>
            public static SubmitAClaimConfirmation RejectedConfirmation {
                get {
                    return new SubmitAClaimConfirmation { PaidAmount = 100, PaidByHCSA = 200, SubmittedAmount = 300, ClaimStatus = "Rejected", ClaimCode = "WT-129340" };
                }
            }

            /// <summary>
            /// Deserializes one JSON object. With Json.NET's default settings, camelCase keys match
            /// PascalCase properties case-insensitively, and keys that have no matching property
            /// are ignored rather than causing an error. Malformed text throws a
            /// JsonReaderException.
            /// </summary>
            private static SubmitAClaimConfirmation FromJson(string json)
            {
                return JsonConvert.DeserializeObject<SubmitAClaimConfirmation>(json);
            }

            /// <summary>
            /// Expects a top-level JSON array and returns one confirmation per element in source
            /// order. Passing a single object here throws a JsonSerializationException.
            /// </summary>
            private static List<SubmitAClaimConfirmation> FromJsonForHcsa(string json)
            {
                return JsonConvert.DeserializeObject<List<SubmitAClaimConfirmation>>(json);
            }
        }

        /// <summary>
        /// Opens the confirmation page for a rejected extended-health claim submitted in real time.
        /// The state uses an Acupuncturist service type with an empty ServiceItems list.
        /// </summary>
        public static Page ClaimConfirmationEHCNonOtherRejected()
        {
            // Replaces the member summary on every call, so earlier edits to it do not carry over
            // into this page.
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            // Assigned after deserialization so that HCSA availability on this page does not
            // depend on the JSON text. Swapping these two lines would set the flag on the old
            // object, which is then replaced.
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            // The whole claim-state object is swapped out. Properties not named here, HasCob among
            // them, keep the defaults of a new SubmitNewClaimState, not values from the previous
            // page.
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedServiceType = new BenefitCategoryObservable(new BenefitCategory()
                {
                    Name = "Acupuncturist",
                    CategoryCode = "5009",
                    NameEnglish = "Acupuncturist",
                    ServiceItems = new List<ExpenseServiceItem>()
                }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType() {
                    Name = "Extended Health Care",
                    NameEnglish="Extended Health Care",
                }),
                SubmissionType = SubmissionType.RealTimeDetails
            };

            // The singleton is written before the view is constructed, so a view that reads
            // ApplicationState while being built already sees this page's member and claim state.
            return new ClaimConfirmationView(ClaimConfirmationMockData.EHCRejectedClaim);
        }

        /// <summary>
        /// Same setup as the rejected EHC page but with an Ambulatory Care service type. It keeps
        /// CategoryCode "5009", the same code used on the acupuncture page, and shows the approved
        /// claim that carries a coordination-of-benefit amount.
        /// </summary>
        public static Page ClaimConfirmationEHCOtherApproved()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedServiceType = new BenefitCategoryObservable(new BenefitCategory()
                {
                    Name = "Ambulatory Care",
                    CategoryCode = "5009",
                    NameEnglish = "Ambulatory Care",
                    ServiceItems = new List<ExpenseServiceItem>()
                }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType()
                {
                    Name = "Extended Health Care",
                    NameEnglish = "Extended Health Care",
                }),
                SubmissionType = SubmissionType.RealTimeDetails,
            };

            // Passes the approved EHC result with coordination of benefits into the confirmation
            // view.
            return new ClaimConfirmationView(ClaimConfirmationMockData.EHCOtherCobApprovedClaim);
        }

        /// <summary>
        /// Dental approved page. It has no SelectedServiceType, so that property stays at its
        /// default. HasCob is true and HCSA is available, covering the combination where both
        /// apply.
        /// </summary>
        public static Page ClaimConfirmationDentalClaimApproved()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType()
                {
                    Name = "Dental",
                    NameEnglish = "Dental"
                }),
                HasCob = true,
                SubmissionType = SubmissionType.RealTimeDetails,
            };

            // Passes the two-line approved dental result into the confirmation view.
            return new ClaimConfirmationView(ClaimConfirmationMockData.DentalApprovedClaim);
        }

        /// <summary>
        /// Dental pending page with both HCSA and coordination of benefits switched off, so the
        /// confirmation is shown without either.
        /// </summary>
        public static Page ClaimConfirmationDentalClaimPending()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            // Explicitly false here, while the approved pages set it to true, so the two kinds of
            // page cover both HCSA availability states.
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = false;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType()
                {
                    Name = "Dental",
                    NameEnglish = "Dental"
                }),
                HasCob = false,
                SubmissionType = SubmissionType.RealTimeDetails,
            };

            // Passes the pending dental result, which has the long explanation message, into the
            // confirmation view.
            return new ClaimConfirmationView(ClaimConfirmationMockData.DentalPendingClaim);
        }

        /// <summary>
        /// Member and claim state are identical to the dental pending page. Only the confirmation
        /// passed in differs, being the Pending result carrying statusRsn '15', so any difference
        /// on screen comes from that status reason.
        /// </summary>
        public static Page ClaimConfirmationDentalClaimAudited()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = false;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType()
                {
                    Name = "Dental",
                    NameEnglish = "Dental"
                }),
                HasCob = false,
                SubmissionType = SubmissionType.RealTimeDetails
            };

            // Passes the seven-line audited dental result into the confirmation view.
            return new ClaimConfirmationView(ClaimConfirmationMockData.DentalAuditedClaim);
        }

        /// <summary>
        /// Drug approved page with HCSA available and HasCob true, in real-time submission mode.
        /// </summary>
        public static Page ClaimConfirmationDrugClaimApproved()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType()
                {
                    Name = "Drug",
                    NameEnglish = "Drug",
                }),
                HasCob = true,
                SubmissionType = SubmissionType.RealTimeDetails
            };

            // Passes the drug result with one approved and one rejected line into the confirmation
            // view.
            return new ClaimConfirmationView(ClaimConfirmationMockData.DrugApprovedClaim);
        }

        /// <summary>
        /// Same state as the drug approved page except for SubmissionType.Upload, the only
        /// confirmation builder here that does not use RealTimeDetails.
        /// </summary>
        public static Page ClaimConfirmationPhotoUploadPending()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                SelectedBenefit = new BenefitTypeObservable(new BenefitType()
                {
                    Name = "Drug",
                    NameEnglish = "Drug",
                }),
                HasCob = true,
                SubmissionType = SubmissionType.Upload,
            };

            // Passes the identifier-and-status-only result into the confirmation view.
            return new ClaimConfirmationView(ClaimConfirmationMockData.PhotoUploadPendingClaim);
        }

        /// <summary>
        /// Opens UseItLoseItView with a list of unpaid claim lines loaded into HcsaClaims. It does
        /// not set MemberSummary, so the view gets whatever summary an earlier call or login left
        /// in the singleton.
        /// </summary>
        public static Page TestHcsaUseItOrLoseIt() {
            // Top-up claims payload with only a pastYearPeriod and hcsaRiskMethod 'USEORLOST'. It
            // reports pageNumber 1 of totalPages 3, and its filterCriteria lists the member and
            // benefit names offered as filters. Two entries share claimId 7890189 and differ only
            // in claimLineId, so claim lines rather than claims are the unit here.
            const string json = "{'pastYearPeriod':{'benefitPeriodStart':'2018-01-01T00:00:00','benefitPeriodEnd':'2018-12-31T00:00:00','benefitPeriodFunds':600.00,'benefitPeriodId':68484},'pageNumber':1,'totalPages':3,'claimList':[{'claimCode':'006501040           ','claimId':8065027,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-03-02T00:00:00','unpaidAmount':0.21,'benefitPeriodId':68484},{'claimCode':'006501045           ','claimId':8065032,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-03-02T00:00:00','unpaidAmount':1004.72,'benefitPeriodId':68484},{'claimCode':'006501049           ','claimId':8065036,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-03-02T00:00:00','unpaidAmount':1.68,'benefitPeriodId':68484},{'claimCode':'006501050           ','claimId':8065037,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-03-02T00:00:00','unpaidAmount':0.06,'benefitPeriodId':68484},{'claimCode':'006626075           ','claimId':8190062,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'002','patientName':'Maria Example','serviceDate':'2018-04-12T00:00:00','unpaidAmount':0.21,'benefitPeriodId':68484},{'claimCode':'006651724           ','claimId':8215711,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-04-20T00:00:00','unpaidAmount':0.05,'benefitPeriodId':68484},{'claimCode':'006777298           ','claimId':8341285,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-05-30T00:00:00','unpaidAmount':1.68,'benefitPeriodId':68484},{'claimCode':'006777301           ','claimId':8341288,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-05-30T00:00:00','unpaidAmount':0.06,'benefitPeriodId':68484},{'claimCode':'006777303           ','claimId':8341290,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-05-30T00:00:00','unpaidAmount':4.72,'benefitPeriodId':68484},{'claimCode':'006777307           ','claimId':8341294,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-05-30T00:00:00','unpaidAmount':0.12,'benefitPeriodId':68484},{'claimCode':'006855261           ','claimId':8419248,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'002','patientName':'Maria Example','serviceDate':'2018-06-24T00:00:00','unpaidAmount':13.65,'benefitPeriodId':68484},{'claimCode':'007015088           ','claimId':8582705,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'002','patientName':'Maria Example','serviceDate':'2018-08-14T00:00:00','unpaidAmount':13.65,'benefitPeriodId':68484},{'claimCode':'007062834           ','claimId':8630451,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-08-29T00:00:00','unpaidAmount':1.68,'benefitPeriodId':68484},{'claimCode':'007062837           ','claimId':8630454,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-08-29T00:00:00','unpaidAmount':0.06,'benefitPeriodId':68484},{'claimCode':'007062840           ','claimId':8630457,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-08-29T00:00:00','unpaidAmount':1.57,'benefitPeriodId':68484},{'claimCode':'007062843           ','claimId':8630460,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-08-29T00:00:00','unpaidAmount':0.12,'benefitPeriodId':68484},{'claimCode':'007248805           ','claimId':8817551,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Alex Sample','serviceDate':'2018-10-28T00:00:00','unpaidAmount':0.05,'benefitPeriodId':68484},{'claimCode':'E06352735           ','claimId':7890189,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'003            ','patientName':'Chris Sample','serviceDate':'2018-01-11T00:00:00','unpaidAmount':5.80,'benefitPeriodId':68484},{'claimCode':'E06352735           ','claimId':7890189,'claimLineId':2,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'003            ','patientName':'Chris Sample','serviceDate':'2018-01-11T00:00:00','unpaidAmount':5.80,'benefitPeriodId':68484},{'claimCode':'E06474734           ','claimId':8038721,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'002            ','patientName':'Maria Example','serviceDate':'2018-02-22T00:00:00','unpaidAmount':44.00,'benefitPeriodId':68484}],'hcsaRiskMethod':'USEORLOST','filterCriteria':{'members':['Alex Sample','Maria Example','Chris Sample'],'benefits':['Drug','Dental','Extended Health Care']}}";

            // ClaimType.HcsaClaim with no SelectedBenefit or SubmissionType; the HCSA flow runs
            // from HcsaClaims instead of a chosen benefit.
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                ClaimType = ClaimType.HcsaClaim,
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                HcsaClaims = JsonConvert.DeserializeObject<HealthCareSpendingAccountTopupClaims>(json),
                HasCob = false,
            };

            // Takes no arguments; the page's data reaches it only through the singleton assigned
            // just above.
            return new UseItLoseItView();
        }

        /// <summary>
        /// HCSA use-it-or-lose-it confirmation page. ClaimType is HcsaClaim and HasCob is true, and
        /// the view receives the three-claim list holding both rejected and approved results.
        /// </summary>
        public static Page TestHcsaUserItOrLostItConfirmation()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                HasCob = true,
                ClaimType = ClaimType.HcsaClaim,
            };

            // ClaimConfirmationHcsaView takes the whole list, not a single confirmation as
            // ClaimConfirmationView does.
            return new ClaimConfirmationHcsaView(ClaimConfirmationMockData.HcsaUseLoseClaim);
        }

        /// <summary>
        /// hasCob defaults to false and is copied directly into HasCob, so the same carry-forward
        /// data can be shown with and without coordination of benefits.
        /// </summary>
        public static Page TestHcsaCarryForwardBalance(bool hasCob = false) {
            // Payload with only a currentYearPeriod, hcsaRiskMethod 'CFBLNCE' and a single page.
            // Four lines share claimId 8829199 with claimLineId 3 to 6 and unpaid amounts 6, 8, 10
            // and 16.
            const string json = "{'currentYearPeriod':{'benefitPeriodStart':'2019-01-01T00:00:00','benefitPeriodEnd':'2019-12-31T00:00:00','benefitPeriodFunds':1487.44,'benefitPeriodId':79521},'pageNumber':1,'totalPages':1,'claimList':[{'claimCode':'M00331671           ','claimId':8829400,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-03-13T00:00:00','unpaidAmount':0.40,'benefitPeriodId':79521},{'claimCode':'P07259695           ','claimId':8828441,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-24T00:00:00','unpaidAmount':0.60,'benefitPeriodId':79521},{'claimCode':'P07260418           ','claimId':8829164,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-31T00:00:00','unpaidAmount':1412.00,'benefitPeriodId':79521},{'claimCode':'W00330095           ','claimId':8827772,'claimLineId':2,'claimLineStatus':'Approved','claimType':'Extended Health Care','claimTypeEnglishName':'Extended Health Care','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-02T00:00:00','unpaidAmount':4.00,'benefitPeriodId':79521},{'claimCode':'W00330176           ','claimId':8827854,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-10T00:00:00','unpaidAmount':11.09,'benefitPeriodId':79521},{'claimCode':'W00330568           ','claimId':8828261,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Drug','claimTypeEnglishName':'Drug','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-20T00:00:00','unpaidAmount':10.80,'benefitPeriodId':79521},{'claimCode':'W00330681           ','claimId':8828374,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-18T00:00:00','unpaidAmount':4.00,'benefitPeriodId':79521},{'claimCode':'W00330683           ','claimId':8828376,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-01-24T00:00:00','unpaidAmount':0.60,'benefitPeriodId':79521},{'claimCode':'W00331472           ','claimId':8829199,'claimLineId':3,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-02-03T00:00:00','unpaidAmount':6.00,'benefitPeriodId':79521},{'claimCode':'W00331472           ','claimId':8829199,'claimLineId':4,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-02-04T00:00:00','unpaidAmount':8.00,'benefitPeriodId':79521},{'claimCode':'W00331472           ','claimId':8829199,'claimLineId':5,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-02-05T00:00:00','unpaidAmount':10.00,'benefitPeriodId':79521},{'claimCode':'W00331472           ','claimId':8829199,'claimLineId':6,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-02-06T00:00:00','unpaidAmount':16.00,'benefitPeriodId':79521},{'claimCode':'W00331568           ','claimId':8829296,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'Dana Test','serviceDate':'2019-03-01T00:00:00','unpaidAmount':9.00,'benefitPeriodId':79521}],'hcsaRiskMethod':'CFBLNCE','filterCriteria':{'members':['Dana Test'],'benefits':['Dental','Extended Health Care','Drug']}}";

            // HcsaClaims is parsed on every call, so each page gets its own claim list object.
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                ClaimType = ClaimType.HcsaClaim,
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                HcsaClaims = JsonConvert.DeserializeObject<HealthCareSpendingAccountTopupClaims>(json),
                HasCob = hasCob
            };

            // CarryForwardBalanceView is also returned by TestHcsaCarryForwardExpense; the two
            // builders differ only in the payload and its risk method.
            return new CarryForwardBalanceView();
        }

        /// <summary>
        /// Carry-forward page fed a payload with two benefit periods; hasCob works as in
        /// TestHcsaCarryForwardBalance.
        /// </summary>
        public static Page TestHcsaCarryForwardExpense(bool hasCob = false) {
            // Has both currentYearPeriod (benefitPeriodId 72921, funds 3400) and pastYearPeriod
            // (72922, funds 340). Each claim line's benefitPeriodId matches one of those two ids,
            // so the lines split across both periods, and hcsaRiskMethod is 'CFEXP'.
            const string json = "{'currentYearPeriod':{'benefitPeriodStart':'2018 - 06 - 01T00: 00:00','benefitPeriodEnd':'2019 - 05 - 31T00: 00:00','benefitPeriodFunds':3400,'benefitPeriodId':72921},'pastYearPeriod':{'benefitPeriodStart':'2017 - 06 - 01T00: 00:00','benefitPeriodEnd':'2018 - 05 - 31T00: 00:00','benefitPeriodFunds':340,'benefitPeriodId':72922},'pageNumber':1,'totalPages':1,'claimList':[{'claimCode':'P07258323           ','claimId':8827069,'claimLineId':2,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'SAM PLACEHOLDER','serviceDate':'2018 - 03 - 24T00: 00:00','unpaidAmount':3250,'benefitPeriodId':72922},{'claimCode':'P07258323           ','claimId':8827069,'claimLineId':3,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'SAM PLACEHOLDER','serviceDate':'2018 - 03 - 24T00: 00:00','unpaidAmount':10,'benefitPeriodId':72922},{'claimCode':'P07258324           ','claimId':88270691,'claimLineId':3,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'SAM PLACEHOLDER','serviceDate':'2018 - 03 - 24T00: 00:00','unpaidAmount':100,'benefitPeriodId':72922},{'claimCode':'P07258324           ','claimId':8827070,'claimLineId':1,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'SAM PLACEHOLDER','serviceDate':'2018 - 09 - 08T00: 00:00','unpaidAmount':297,'benefitPeriodId':72921},{'claimCode':'P07258324           ','claimId':8827070,'claimLineId':2,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'SAM PLACEHOLDER','serviceDate':'2018 - 09 - 08T00: 00:00','unpaidAmount':35,'benefitPeriodId':72921},{'claimCode':'P072583241          ','claimId':8827071,'claimLineId':2,'claimLineStatus':'Approved','claimType':'Dental','claimTypeEnglishName':'Dental','patientId':'001','patientName':'SAM PLACEHOLDER','serviceDate':'2018 - 09 - 08T00: 00:00','unpaidAmount':3500,'benefitPeriodId':72921}],'hcsaRiskMethod':'CFEXP','filterCriteria':{'members':['SAM PLACEHOLDER'],'benefits':['Dental']}}";

            // Same state shape as the balance builder; only the deserialized payload differs.
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                ClaimType = ClaimType.HcsaClaim,
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                HcsaClaims = JsonConvert.DeserializeObject<HealthCareSpendingAccountTopupClaims>(json),
                HasCob = hasCob
            };

            // Reuses CarryForwardBalanceView, so that view has to handle both the single-period
            // and the two-period payload.
            return new CarryForwardBalanceView();
        }

        /// <summary>
        /// Carry-forward confirmation page: HasCob is true, ClaimType is HcsaClaim, and the view
        /// receives the five approved claims that each paid 0.01 from HCSA.
        /// </summary>
        public static Page TestHcsaCarryForwardBalanceConfirmation()
        {
            SingletonManager<ApplicationState>.Default.MemberSummary = JsonConvert.DeserializeObject<MemberSummary>(DEFAULT_MEMBER_SUMMARY);
            SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable = true;

            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedDependent = new DependentObservable(new Dependent() { FirstName = "Test", LastName = "User", DepId = 111 }),
                HasCob = true,
                ClaimType = ClaimType.HcsaClaim,
            };

            // Passes the five-claim list into the HCSA confirmation view.
            return new ClaimConfirmationHcsaView(ClaimConfirmationMockData.HcsaCarryForwardBalanceClaim);
        }

        /// <summary>
        /// Opens ImageUploadView for the member as the claimant on a dental upload claim. It reads
        /// MemberSummary and BenefitTypes from the singleton without setting them, so if
        /// MemberSummary is null, the property reads below throw a NullReferenceException.
        /// </summary>
        public static Page TestUploadImageType()
        {
            // Builds the dependent from the member's own profile fields. Relationship is "Primary"
            // and Status is an empty string, so the member appears in the dependent slot.
            var dependent = new DependentObservable(new Dependent()
            {
                BirthDate = SingletonManager<ApplicationState>.Default.MemberSummary.BirthDate,
                DepId = SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId,
                FirstName = SingletonManager<ApplicationState>.Default.MemberSummary.FirstName,
                LastName = SingletonManager<ApplicationState>.Default.MemberSummary.LastName,
                MiddleName = SingletonManager<ApplicationState>.Default.MemberSummary.MiddleName,
                PatientId = SingletonManager<ApplicationState>.Default.MemberSummary.PatientId,
                Relationship = "Primary",
                Status = ""
            })
            {
                // These object-initializer assignments run after the DependentObservable
                // constructor, so they overwrite any RelationshipText or BirthdateText the
                // constructor derived from the Dependent.
                RelationshipText = "Primary",
                BirthdateText = SingletonManager<ApplicationState>.Default.MemberSummary.BirthDate.ToString()
            };


            // FirstOrDefault takes the first benefit type whose NameEnglish is exactly "Dental".
            // If none matches, null is passed to the BenefitTypeObservable constructor.
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState
            {
                SelectedBenefit = new BenefitTypeObservable(SingletonManager<ApplicationState>.Default.BenefitTypes.FirstOrDefault(t => t.NameEnglish == "Dental")),
                HasCob = false,
                UseHcsaForUnpaid = false,
                SubmissionType = SubmissionType.Upload,
                SelectedDependent = dependent,
                Receipts = new List<ClaimReceiptItemObservable>(),
            };

            // Receipts starts as an empty, non-null list, so the upload view begins with no
            // receipts attached.
            return new ImageUploadView();
        }

        /// <summary>
        /// Opens service-type selection for the first benefit type that has a non-null
        /// ExtendedHealthCareTypes. No other claim state is set, and if BenefitTypes itself is
        /// null, LINQ's FirstOrDefault throws ArgumentNullException.
        /// </summary>
        public static Page TestEhcServiceType() {
            // If no benefit type has ExtendedHealthCareTypes, null is passed to the observable's
            // constructor.
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState {
                SelectedBenefit = new BenefitTypeObservable(
                SingletonManager<ApplicationState>.Default.BenefitTypes.FirstOrDefault(t => t.ExtendedHealthCareTypes != null))
            };

            // The view is built after SelectedBenefit is assigned, so it sees the chosen benefit
            // if it reads the state on construction.
            return new ServiceTypeSelectionView();
        }


        /// <summary>
        /// Opens the add-dental-expense form pre-filled with one claim line. The claim state only
        /// has HasCob set to true, which fits the COB amount carried on the line.
        /// </summary>
        public static Page TestDentalExpenseAdd() {
            SingletonManager<ApplicationState>.Default.SubmitNewClaimState = new SubmitNewClaimState() {
                HasCob = true
            };

            // ProcedureFees 100 plus LaboratoryFees 10 gives TotalCharges 110, with COBAmount 10
            // alongside. ClaimLineId is 0, and ServiceDate is passed as a text string, not a
            // DateTime. The two lambdas passed last have empty bodies, so nothing happens when the
            // view calls them.
            return new AddDentalExpenseView(new DentalClaimLineWithServerResult {
                ClaimLineId = 0,
                COBField = new COBField {
                    COBAmount = 10
                },
                DentalInfo = new DentalClaimLineInfo {
                    LaboratoryFees = 10,
                    ProcedureCode = "25123",
                    ProcedureFees = 100,
                    ToothCode = "11",
                    ToothSurface = "DMI",
                    TotalCharges = 110
                },
                ServerResponse = new DentalExpenses {
                    LabAllowed = "3",
                    NumSurfaces = 3,
                    TreatmentSite = "1"
                },
                ServiceDate = "01-Jan-2019"
            }, item => {

            },
            () => {

            });
        }
    }
}
