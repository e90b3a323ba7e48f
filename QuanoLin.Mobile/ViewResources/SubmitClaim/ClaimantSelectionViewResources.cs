/*
 * Supplies the labels for choosing who a claim is for. These are a section heading, relationship
 * and birth date labels, a primary relationship category label, a COB question with its help text,
 * and yes and no labels. The class is paired with ClaimantSelectionViewModel. Like the review
 * screen, its LoadResources lets the base load run and then fills YesText and NoText from the
 * common yesButton and noButton fields.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ClaimantSelectionViewResources : SubmitClaimViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.ClaimantSelectionViewModel);

        /// <summary>
        /// YesText and NoText are the answer labels for the COB question below; LoadResources
        /// replaces both after the base load.
        /// </summary>
        string _YesText = "";

        [ViewResource]
        public string YesText
        {
            get { return _YesText; }
            set { this.SetProperty(ref _YesText, value); }
        }

        string _NoText = "";

        [ViewResource]
        public string NoText
        {
            get { return _NoText; }
            set { this.SetProperty(ref _NoText, value); }
        }

        /// <summary>
        /// The COB question has a separate help string, so the question and its explanation can be
        /// worded apart.
        /// </summary>
        string _CobQuestionText = "";

        [ViewResource]
        public string CobQuestionText
        {
            get { return _CobQuestionText; }
            set { this.SetProperty(ref _CobQuestionText, value); }
        }

        string _CobHelpText = "";

        [ViewResource]
        public string CobHelpText
        {
            get { return _CobHelpText; }
            set { this.SetProperty(ref _CobHelpText, value); }
        }

        string _ClaimantSelectionSectionText = "";

        [ViewResource]
        public string ClaimantSelectionSectionText
        {
            get { return _ClaimantSelectionSectionText; }
            set { this.SetProperty(ref _ClaimantSelectionSectionText, value); }
        }

        string _RelationshipText = "";

        [ViewResource]
        public string RelationshipText
        {
            get { return _RelationshipText; }
            set { this.SetProperty(ref _RelationshipText, value); }
        }

        string _BirthDateText = "";

        [ViewResource]
        public string BirthDateText
        {
            get { return _BirthDateText; }
            set { this.SetProperty(ref _BirthDateText, value); }
        }

        string _PrimaryRelationshipCategoryText = "";

        [ViewResource]
        public string PrimaryRelationshipCategoryText
        {
            get { return _PrimaryRelationshipCategoryText; }
            set { this.SetProperty(ref _PrimaryRelationshipCategoryText, value); }
        }

        /// <summary>
        /// Same pattern as the claim review screen: the base load first, then the two shared answer
        /// labels from common fields.
        /// </summary>
        public override void LoadResources()
        {
            // Runs first so that the common-field values set below are the last written to YesText
            // and NoText.
            base.LoadResources();

            YesText = GetCommonField("yesButton");
            NoText = GetCommonField("noButton");
        }
    }
}
