/*
 * Supplies the single section heading string for the benefit type selection screen and pairs it
 * with BenefitTypeSelectionViewModel. It also inherits whatever SubmitClaimViewResources defines.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class BenefitTypeSelectionViewResources : SubmitClaimViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.BenefitTypeSelectionViewModel);

        string _SectionText = "";

        [ViewResource]
        public string SectionText
        {
            get { return _SectionText; }
            set { this.SetProperty(ref _SectionText, value); }
        }
    }
}
