/*
 * Wraps a benefit category with a selection flag, two free help texts and a bullet list of the
 * category's service item names that is built on first read.
 */
using System.Text;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class BenefitCategoryObservable : ObservableObject
    {
        private bool _IsSelected;
        private string _ServiceItemText;
        public BenefitCategoryObservable(BenefitCategory benefitCategory)
        {
            this.BenefitCategory = benefitCategory;
        }

        public string ExpandedHelpText { get; set; }

        public string ExpandedHelpText2 { get; set; }

        public BenefitCategory BenefitCategory { get; set; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }



        public string ServiceItemText
        {
            get 
            {
                // The list is built once and reused while non-empty. A category with no service
                // items yields an empty string, so the loop runs again on every read. Changes to
                // ServiceItems after a non-empty build are not reflected.
                if (string.IsNullOrEmpty(_ServiceItemText))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in BenefitCategory.ServiceItems)
                    {
                        // Each item becomes a tab, a bullet and its name on its own line, so items
                        // "X" and "Y" give "\t• X" and "\t• Y", each followed by a newline.
                        sb.AppendLine("\t• " + item.Name);
                    }
                    _ServiceItemText = sb.ToString();
                }

                return _ServiceItemText; 
            }
        }
    }
}
