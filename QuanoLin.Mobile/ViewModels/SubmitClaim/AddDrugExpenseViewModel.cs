/*
 * Backs the form for adding or editing one drug expense: the user enters a DIN, Rx number, days of
 * supply, quantity and type, drug cost and dispense fee, plus a COB amount when the claim has COB.
 * Typing an 8-character DIN starts a server lookup that fills DrugName and sets DrugNameAvailable,
 * which DIN validation then requires. Changes to cost, fee or COB recompute TotalReceiptValue.
 * ValidateInternal sets a Validation object on each field, and CreateLineItem turns the strings
 * into a DrugClaimLine. SetItemToEditInternal does the reverse, filling the fields from an
 * existing line.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class AddDrugExpenseViewModel : AddExpenseViewModel<AddDrugExpenseViewResources, DrugClaimLine>
    {
        string _TotalReceiptValue = "";
        BatchableObservableCollection<string> _QuantityTypes;
        string _DrugName = "";
        /// <summary>
        /// Set true by a successful DIN lookup or by loading a line for edit, and false once the
        /// DIN is shorter than 8 characters; ValidateDin fails while it is false.
        /// </summary>
        bool _DrugNameAvailable;
        string _Din = "";
        Validation _DinValidation;
        string _Rx = "";
        Validation _RxValidation;
        string _DaysSupply = "";
        Validation _DaysSupplyValidation;
        string _QuantityType = "";
        Validation _QuantityTypeValidation;
        string _DrugQuantity = "";
        Validation _DrugQuantityValidation;
        string _DrugCost = "";
        Validation _DrugCostValidation;
        string _DispenseFee = "";
        Validation _DispenseFeeValidation;

        public AddDrugExpenseViewModel()
        {
            // The picker offers the DrugQty enum names, so a chosen entry parses back with
            // Enum.Parse in CreateLineItem, and DrugQuantityType.ToString() in
            // SetItemToEditInternal matches one of them.
            QuantityTypes = new BatchableObservableCollection<string>(Enum.GetNames(typeof(DrugQty)));
        }

        protected override DrugClaimLine CreateLineItem()
        {
            var drugClaimLine = new DrugClaimLine
            {
                ClaimLineId = 0,
                ServiceDate = ServiceDate,
                DrugInfo = new DrugClaimLineInfo
                {
                    DaysOfSupply = DaysSupply.ToInt(-1),
                    DispenseFee = DispenseFee.ToDecimal(0),
                    DrugCost = DrugCost.ToDecimal(0),
                    DrugIdentificationNumber = Din,
                    DrugQuantity = DrugQuantity.ToInt(-1),
                    DrugQuantityType = (DrugQty)Enum.Parse(typeof(DrugQty), QuantityType),
                    RxNumber = Rx
                }
            };
            // The COB block is attached only when the claim has COB; otherwise COBField is left
            // unset.
            if(HasCob)
            {
                drugClaimLine.COBField = new COBField
                {
                    COBAmount = CobAmount.ToDecimal(-1)
                };
            }

            return drugClaimLine;
        }

        protected override void SetItemToEditInternal(DrugClaimLine item)
        {
            ServiceDate = item.ServiceDate;
            DaysSupply = item.DrugInfo.DaysOfSupply.ToString();
            DispenseFee = item.DrugInfo.DispenseFee.ToCurrency();
            DrugCost = item.DrugInfo.DrugCost.ToCurrency();
            Din = item.DrugInfo.DrugIdentificationNumber;
            // Set directly because no lookup result exists for a loaded line; the Din assignment
            // above calls LookupDin, which returns at once while LoadingFromEdit is set.
            DrugNameAvailable = true;
            DrugQuantity = item.DrugInfo.DrugQuantity.ToString();
            QuantityType = item.DrugInfo.DrugQuantityType.ToString();
            Rx = item.DrugInfo.RxNumber;
            // The COB amount is restored only when the claim has COB and the saved line carries a
            // COBField.
            if(HasCob)
            {
                if(item.COBField != null)
                    CobAmount = item.COBField.COBAmount.ToString();
            }
        }

        bool ValidateDin()
        {
            // The lambda is the failing case (missing DIN or not exactly 8 characters); its
            // outcome lands in DinValidation, and the result is then ANDed with DrugNameAvailable,
            // so a well-formed DIN that has not been looked up still fails, without a message from
            // this method.
            return PerformFieldValidation(() => string.IsNullOrEmpty(Din) || Din.Length != 8, "Din", 
            v => DinValidation = v) && DrugNameAvailable;
        }

        protected override bool ValidateInternal()
        {
            // Checks are combined with &= rather than &&, so every check runs and each field gets
            // its own validation state even after an earlier one fails.
            var isValid = true;

            // Runs only when no COB message is already set. The lambda flags a COB amount that
            // reaches or exceeds cost plus fee: with cost 20.00 and fee 5.00, a COB of 25.00 is
            // flagged and 24.99 is not.
            if (HasCob && CobAmountValidation == null)
            {
                isValid &= PerformFieldValidation(() =>
                {
                    var totalCost = DrugCost.ToDouble();
                    totalCost += DispenseFee.ToDouble();
                    return CobAmount.ToDouble() >= totalCost;
                }, "CobAmount", v => CobAmountValidation = v);
            }

            isValid &= ValidateDin();

            isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(Rx), "Rx",
            v => RxValidation = v);

            isValid &= PerformFieldValidation(() =>
            string.IsNullOrEmpty(DaysSupply) || DaysSupply.ToDouble() <= 0, "DaysSupply",
            v => DaysSupplyValidation = v);

            isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(QuantityType), "QuantityType",
            v => QuantityTypeValidation = v);
            isValid &= PerformFieldValidation(() => string.IsNullOrEmpty(DrugQuantity), "DrugQuantity",
            v => DrugQuantityValidation = v);

            isValid &= PerformFieldValidation(() =>
            string.IsNullOrEmpty(DrugCost) || DrugCost.ToDouble() <= 0, "DrugCost", v => DrugCostValidation = v);
            // The limit check runs only when the empty or non-positive check left
            // DrugCostValidation null, so it never replaces that first message; 10000.01 is
            // flagged, 10000 is not.
            if(DrugCostValidation == null)
            {
                isValid &= PerformFieldValidation(() =>
                DrugCost.ToDecimal() > 10000, "DrugCostExceedLimit", v => DrugCostValidation = v);
            }

            isValid &= PerformFieldValidation(() =>
            string.IsNullOrEmpty(DispenseFee), "DispenseFee", v => DispenseFeeValidation = v);
            // Same two-stage pattern as the drug cost, with the same 10000 ceiling; a fee of zero
            // passes here because only emptiness is checked first.
            if(DispenseFeeValidation == null)
            {
                isValid &= PerformFieldValidation(() =>
                DispenseFee.ToDecimal() > 10000, "DispenseFeeExceedLimit", v => DispenseFeeValidation = v);
            }           

            return isValid;
        }

        public BatchableObservableCollection<string> QuantityTypes
        {
            get => _QuantityTypes; set => SetProperty(ref _QuantityTypes, value);
        }

        public string TotalReceiptValue
        {
            get => _TotalReceiptValue;
            set => SetProperty(ref _TotalReceiptValue, value);
        }

        public string DrugName
        {
            get => _DrugName;
            set => SetProperty(ref _DrugName, value);
        }

        public bool DrugNameAvailable
        {
            get => _DrugNameAvailable;
            set => SetProperty(ref _DrugNameAvailable, value);
        }

        public string Din
        {
            get => _Din;
            set
            {
                SetProperty(ref _Din, value);
                // LookupDin runs on every assignment, whether or not SetProperty changed the
                // value.
                LookupDin();
            }
        }

        public Validation DinValidation
        {
            get => _DinValidation;
            set => SetProperty(ref _DinValidation, value);
        }

        public string Rx
        {
            get => _Rx;
            set => SetProperty(ref _Rx, value);
        }

        public Validation RxValidation
        {
            get => _RxValidation;
            set => SetProperty(ref _RxValidation, value);
        }

        public string DaysSupply
        {
            get => _DaysSupply;
            set => SetProperty(ref _DaysSupply, value);
        }

        public Validation DaysSupplyValidation
        {
            get => _DaysSupplyValidation;
            set => SetProperty(ref _DaysSupplyValidation, value);
        }

        public string QuantityType
        {
            get => _QuantityType;
            set => SetProperty(ref _QuantityType, value);
        }

        public Validation QuantityTypeValidation
        {
            get => _QuantityTypeValidation;
            set => SetProperty(ref _QuantityTypeValidation, value);
        }

        public string DrugQuantity
        {
            get => _DrugQuantity;
            set => SetProperty(ref _DrugQuantity, value);
        }

        public Validation DrugQuantityValidation
        {
            get => _DrugQuantityValidation;
            set => SetProperty(ref _DrugQuantityValidation, value);
        }

        public string DrugCost
        {
            get => _DrugCost;
            set
            {
                SetProperty(ref _DrugCost, value);
                // Changing the cost or the fee recomputes TotalReceiptValue right away.
                CalculateTotalReceiptValue();
            }
        }

        public Validation DrugCostValidation
        {
            get => _DrugCostValidation;
            set => SetProperty(ref _DrugCostValidation, value);
        }

        public string DispenseFee
        {
            get => _DispenseFee;
            set
            {
                SetProperty(ref _DispenseFee, value);
                CalculateTotalReceiptValue();
            }
        }

        public Validation DispenseFeeValidation
        {
            get => _DispenseFeeValidation;
            set => SetProperty(ref _DispenseFeeValidation, value);
        }

        protected override void OnCobChanged()
        {
            CalculateTotalReceiptValue();
        }

        /// <summary>
        /// Empty or unparsable cost or fee count as 0. Cost 12.50 plus fee 4.00 gives 16.50; with
        /// COB 10.00 the receipt value becomes 6.50.
        /// </summary>
        void CalculateTotalReceiptValue()
        {
            var result = DrugCost.ToDecimal(0) + DispenseFee.ToDecimal(0);
            if (HasCob)
            {
                result -= CobAmount.ToDecimal();
            }
            TotalReceiptValue = result.ToCurrency();
        }

        async void LookupDin()
        {
            if (LoadingFromEdit) return;

            // A lookup starts only at exactly 8 characters and while nothing else is busy. A busy
            // view skips the lookup rather than queuing it, and a DIN longer than 8 keeps the
            // previous name state.
            if (IsNotBusy && Din.Length == 8)
            {
                IsBusy = true;
                try
                {
                    var result = await ApiServicesManager.Default.ClaimsApiService.ValidateDin(Din);
                    DrugName = result.Name;
                    DrugNameAvailable = true;
                    DinValidation = null;
                }
                catch (ApiException apiEx)
                {
                    // Hands LookupDin itself and a callback to HandleApiException; the callback
                    // puts the API's error text on the DIN field as a failed validation.
                    HandleApiException(apiEx, LookupDin, apiError =>
                     {
                         DinValidation = new Validation
                         {
                             IsValid = false,
                             Message = apiError.Error
                         };
                     });
                }
                catch (Exception ex)
                {
                    // Any other failure is shown to the user and recorded with App Center Crashes;
                    // DrugName and DrugNameAvailable keep their earlier values.
                    await DisplayAlert("Error", "Unable to lookup DIN, following error occured and has been logged.\r\nError:" + ex.Message);
                    Crashes.TrackError(ex);
                }
                finally
                {
                    // Cleared in finally so a failed lookup does not leave the view busy and block
                    // later lookups.
                    IsBusy = false;
                }
            }
            else if (Din.Length < 8)
            {
                // Dropping below 8 characters clears the looked-up name, so an edited DIN must be
                // looked up again before it validates.
                DrugName = null;
                DrugNameAvailable = false;
            }
        }
    }
}
