/*
 * Fills the HCSA claim-confirmation screen from a list of submission results. SetClaimConfirmation
 * wraps each result and sets the header image, title, claim count text and help text on the base
 * view model. Items is later handed to HcsaConfirmationLinesView and scanned for numeric claim
 * IDs, so SetClaimConfirmation must run before OnClaimLinesTapped or
 * GetClaimConfirmationReferenceNumber.
 */
using System;
using System.Collections.Generic;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim.ClaimConfirmation;
using QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation;
using System.Linq;
using QuanoLin.Mobile.Models;
using SymeFen.Mobile.Core;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation
{
    public class HcsaConfirmationViewModel : ClaimConfirmationBaseViewModel<HcsaConfirmationViewResources>
    {
        private BatchableObservableCollection<SubmitAClaimConfirmationObservable> _Items;
        public HcsaConfirmationViewModel()
        {
        }
        public BatchableObservableCollection<SubmitAClaimConfirmationObservable> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value); }
        }

        public void SetClaimConfirmation(List<SubmitAClaimConfirmation> items)
        {
            Items = new BatchableObservableCollection<SubmitAClaimConfirmationObservable>(items.Select((t) =>
            {
                return new SubmitAClaimConfirmationObservable(t);
            }));

            // An embedded SVG resource path; ConfirmationText is cleared, while the title and help
            // text come from localized strings.
            ConfirmationHeaderImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.status-processed.svg";
            ConfirmationTitle = StringResources.HcsaProcessedText;
            ConfirmationText = "";
            // items.Count becomes the format's first argument, so three confirmations put 3 where
            // the text takes its count.
            ClaimLineText = string.Format(StringResources.HcasDetailsClaim, items.Count);
            ConfirmationFullText = StringResources.HcsaHelpText;
        }

        internal override Task OnClaimLinesTapped()
        {
            return SubmitClaimNavigation.PushAsync(new HcsaConfirmationLinesView(Items));
        }

        internal override List<int> GetClaimConfirmationReferenceNumber()
        {
            var retValues = new List<int>();

            // Throws if Items was never set, since the loop reads it directly.
            foreach (var item in Items)
            {
                // IDs that do not parse as an int are skipped, so "1024" adds 1024 while "A12"
                // adds nothing; the result keeps the order of Items.
                if (int.TryParse(item.Item.ClaimId , out int claimId))
                {
                    retValues.Add(claimId);
                }
            }

            return retValues;
        }
    }
}
