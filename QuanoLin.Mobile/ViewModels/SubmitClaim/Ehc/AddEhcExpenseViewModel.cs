/*
 * Backs the form for adding or editing one extended health care expense line: a service item
 * chosen by name, a service date, a submitted amount and, when HasCob is true, a COB amount. The
 * constructor fills the picker with the item names of the service type held in ApplicationState.
 * Setting the selected text also looks up the matching ExpenseServiceItem. SetItemToEditInternal
 * copies an existing line into the fields, ValidateInternal checks them, and CreateLineItem builds
 * a fresh ExtendedHealthCareLine from them using the resolved item's ServiceCode.
 */
using System.Collections.Generic;
using System.Linq;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Controls;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
    /// <summary>
    /// The generic arguments tie the base form to its string resources and to
    /// ExtendedHealthCareLine, the line type it edits and produces.
    /// </summary>
    public class AddEhcExpenseViewModel : AddExpenseViewModel<AddEhcExpenseViewResources, ExtendedHealthCareLine>
    {
        private string _SubmittedAmount = "";
        private Validation _SubmittedAmountValidation;

        private List<string> _ServiceItems;

        private ExpenseServiceItem _SelectedExpenseServiceItem;

        private Validation _SelectedExpenseServiceItemValidation;
        private string _SelectedExpenseServiceItemText = "";

        public AddEhcExpenseViewModel()
        {
            // The selected service type is read at construction, so
            // SubmitNewClaimState.SelectedServiceType must already be set. Only the names are
            // kept; the service item objects are looked up again by name in the
            // SelectedExpenseServiceItemText setter.
            this.ServiceItems = ApplicationState.SubmitNewClaimState.SelectedServiceType.BenefitCategory.ServiceItems.Select(t => t.Name).ToList();
        }

        protected override void SetItemToEditInternal(ExtendedHealthCareLine ehcLine)
        {
            if (ehcLine != null)
            {
                // Assigns through SelectedExpenseServiceItemText rather than the item field, so
                // its setter also resolves SelectedExpenseServiceItem from the text derived from
                // the stored service code.
                this.SelectedExpenseServiceItemText = ehcLine.ExtendedHealthCareLineInfo.ServiceCode.ExpenseTypeFromServiceCode();
                this.ServiceDate = ehcLine.ServiceDate;
                this.SubmittedAmount = ehcLine.ExtendedHealthCareLineInfo.AmountPaid.ToCurrency();

                // The COB amount is restored only when HasCob is true and the line carries a
                // COBField; otherwise CobAmount keeps its current value.
                if (HasCob && ehcLine.COBField != null)
                {
                    this.CobAmount = ehcLine.COBField.COBAmount.ToCurrency();
                }
            }
        }

        public string SubmittedAmount
        {
            get => this._SubmittedAmount;
            set => this.SetProperty(ref this._SubmittedAmount, value, nameof(SubmittedAmount));
        }

        public Validation SubmittedAmountValidation
        {
            get => this._SubmittedAmountValidation;
            set => this.SetProperty(ref this._SubmittedAmountValidation, value, nameof(SubmittedAmountValidation));
        }

        public List<string> ServiceItems
        {
            get => this._ServiceItems;
            set => this.SetProperty(ref this._ServiceItems, value, nameof(ServiceItems));
        }

        public ExpenseServiceItem SelectedExpenseServiceItem
        {
            get => this._SelectedExpenseServiceItem;
            set => this.SetProperty(ref this._SelectedExpenseServiceItem, value, nameof(SelectedExpenseServiceItem));
        }

        public Validation SelectedExpenseServiceItemValidation
        {
            get => this._SelectedExpenseServiceItemValidation;
            set => this.SetProperty(ref this._SelectedExpenseServiceItemValidation, value, nameof(SelectedExpenseServiceItemValidation));
        }


        public string SelectedExpenseServiceItemText
        {
            get => _SelectedExpenseServiceItemText;
            set
            {
                this.SetProperty(ref this._SelectedExpenseServiceItemText, value, nameof(SelectedExpenseServiceItemText));
                // Matching uses exact, case-sensitive string equality. If no service item has this
                // name, including for empty text, FirstOrDefault yields null and the selection is
                // cleared.
                SelectedExpenseServiceItem = ApplicationState.SubmitNewClaimState.SelectedServiceType.BenefitCategory.ServiceItems.FirstOrDefault(t => t.Name == value);
            }
        }


        protected override ExtendedHealthCareLine CreateLineItem()
        {
            // SelectedExpenseServiceItem is dereferenced directly, so this relies on the chosen
            // text having resolved to a service item.
            var lineItem = new ExtendedHealthCareLine()
            {
                ServiceDate = this.ServiceDate,
                ExtendedHealthCareLineInfo = new ExtendedHealthCareLineInfo()
                {
                    AmountPaid = SubmittedAmount.ToDecimal(-1),
                    ServiceCode = SelectedExpenseServiceItem.ServiceCode,
                }
            };

            if (HasCob)
            {
                lineItem.COBField = new COBField
                {
                    COBAmount = CobAmount.ToDecimal(-1)
                };
            }

            return lineItem;
        }

        protected override bool ValidateInternal()
        {
            var fieldsValid = true;

            // The `&=` operator on bools does not short-circuit, so every check runs and every
            // field gets its Validation even after an earlier failure. Each lambda returns true
            // when its field is in error.
            fieldsValid &= PerformFieldValidation(() => string.IsNullOrEmpty(SelectedExpenseServiceItemText), "ExpenseTypeError", v => { SelectedExpenseServiceItemValidation = v; });
            fieldsValid &= PerformFieldValidation(() => !SubmittedAmount.IsValidCurrency(), "SubmittedAmountError", v => { SubmittedAmountValidation = v; });

            // The COB check fails when the COB amount is at least the submitted amount. For
            // example, submitted 100 with COB 100 fails, and COB 40 passes. The else branch, which
            // requires a positive amount, runs whenever this COB branch is skipped and no amount
            // error is stored yet.
            if (HasCob && CobAmountValidation == null)
            {
                fieldsValid &= PerformFieldValidation(() =>
                {
                    double totalBenefitAmount = SubmittedAmount.ToDouble(-1);
                    double totalClaimAmount = CobAmount.ToDouble(-1);
                    return totalClaimAmount >= totalBenefitAmount;

                }, "CobAmountError", v => { CobAmountValidation = v; });
            }
            else if (SubmittedAmountValidation == null)
                fieldsValid &= PerformFieldValidation(() => SubmittedAmount.ToDouble(0) <= 0, "SubmittedAmountError", v => { SubmittedAmountValidation = v; });

            // Runs only while SubmittedAmountValidation is null, so an amount error stored above
            // is not overwritten. A value of 10000 passes and 10000.01 fails.
            if (SubmittedAmountValidation == null)
                fieldsValid &= PerformFieldValidation(() => SubmittedAmount.ToDecimal(0) > 10000, "SubmittedAmountExceedLimit", v => { SubmittedAmountValidation = v; });

            return fieldsValid;
        }
    }
}
