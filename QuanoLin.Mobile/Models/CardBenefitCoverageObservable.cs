/*
 * Copies a card's benefit type and coverage text into bindable properties and keeps the source
 * model alongside them; coverage starts hidden.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
 {
    public class CardBenefitCoverageObservable : ObservableObject {
        bool _HideCoverage;
        string _BenefitType = "";
        string _BenefitCoverage = "";
        public CardBenefitCoverageObservable(CardBenefitCoverage benefitCoverage)
          {
              BenefitCoverageModel = benefitCoverage;
             
              // The values are copied once here, so later changes to BenefitCoverageModel or its
              // properties do not reach BenefitType or BenefitCoverage.
              BenefitType = BenefitCoverageModel.BenefitType;
              BenefitCoverage = BenefitCoverageModel.BenefitCoverage;
              // Coverage begins hidden until a caller sets HideCoverage to false.
              HideCoverage = true;
          }
             public bool HideCoverage
        {
            get
            {
                return _HideCoverage;
            }
            set
            {
                SetProperty(ref _HideCoverage, value);
            }
        }

        /// <summary>
        /// Public and settable, but nothing here reads it again after the constructor.
        /// </summary>
        public CardBenefitCoverage BenefitCoverageModel
        {
            get;
            set;
        }

        public string BenefitType
        {
            get
            {
                return _BenefitType;
            }
            set
            {
                SetProperty(ref _BenefitType, value);
            }
        }

        public string BenefitCoverage
        {
            get
            {
                return _BenefitCoverage;
            }
            set
            {
                SetProperty(ref _BenefitCoverage, value);
            }
        }
    }
 }
