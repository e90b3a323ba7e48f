/*
 * Pairs a benefit type with the embedded SVG icon shown for it. SetIconImage chooses the icon
 * once, when the object is built.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class BenefitTypeObservable:ObservableObject
    {
        string _IconImage = "";
        public BenefitTypeObservable(BenefitType item)
        {
            BenefitType = item;
            SetIconImage();
        }
        /// <summary>
        /// Kept as passed in. IconImage is derived from it only at construction.
        /// </summary>
        public BenefitType BenefitType { get; set; }

        #region DOMAIN
        public string IconImage
        {
            get
            {
                return _IconImage;
            }
            set
            {
                SetProperty(ref _IconImage, value);
            }
        }

        /// <summary>
        /// Matches NameEnglish exactly and case-sensitively. Extended and Supplementary Health Care
        /// share one icon, and any other name, including null, falls back to the dental icon.
        /// Reassigning BenefitType later does not rerun this.
        /// </summary>
        void SetIconImage()
        { 
            switch (BenefitType.NameEnglish)
            {
                case "Dental":
                    IconImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.dental.svg";
                    break;
                case "Extended Health Care":
                case "Supplementary Health Care":
                    IconImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.ehc.svg";
                    break;
                case "Drug":
                    IconImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.drug.svg";
                    break;
                default:
                    IconImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.dental.svg";
                    break;

            }
        }
        #endregion
    }
}
