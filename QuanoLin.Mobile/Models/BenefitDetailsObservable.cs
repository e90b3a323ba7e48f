/*
 * Pairs a benefit's details with the summary it belongs to. BenefitType and DependentId read
 * straight through to that summary, so BenefitSummary must be set before either is read.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class BenefitDetailsObservable : ObservableObject
    {
        public BenefitDetails BenefitDetails { get; set; }
        public MemberBenefitSummaryObservable BenefitSummary { get; set; }

        public string BenefitType
        {
            get { return BenefitSummary.BenefitType; }
        }

        public int DependentId
        {
            get { return BenefitSummary.DepId; }
        }

        public BenefitDetailsObservable(BenefitDetails benefitDetails, MemberBenefitSummaryObservable benefitSummaryObs)
        {
            BenefitDetails = benefitDetails;
            BenefitSummary = benefitSummaryObs;
        }
    }
}
