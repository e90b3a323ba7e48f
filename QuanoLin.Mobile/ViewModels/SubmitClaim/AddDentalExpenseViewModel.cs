/*
 * Backs the form for adding or editing one dental expense line. Typing a five-character procedure
 * code starts a server lookup. Its result decides whether the tooth code, tooth surface and lab
 * charge fields are shown. A two-character tooth code starts a second lookup that also sends the
 * current procedure code. Fee, lab charge and COB edits keep a running receipt total. The six
 * surface toggles share one handler, which limits selection to the count the lookup returned.
 * ValidateInternal combines the field checks with the lookup outcomes, and CreateLineItem packs
 * the fields and the lookup result into a DentalClaimLineWithServerResult.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class AddDentalExpenseViewModel: AddExpenseViewModel<AddDentalExpenseViewResources, DentalClaimLineWithServerResult>
    {
        /// <summary>
        /// Holds the latest procedure lookup result, set by LookupProcedureCode or restored from an
        /// edited item. CreateLineItem stores it with the line, and the surface handler and
        /// validation read its NumSurfaces.
        /// </summary>
        DentalExpenses _procedureCodeResult;
        #region Properties
        bool _LabChargeVisible;
        private bool _ToothSurfaceVisible;
        private bool _ToothCodeVisible;
        private bool _ToothCodeValid;
        private bool _ProcedureCodeValid;
        private string _TotalReceiptValue = "";
        private string _ProcedureCode = "";
        private string _ToothCode = "";
        private string _DentistFee = "";
        private string _LabCharge = "";
        private Validation _ProcedureCodeValidation;
        private Validation _ToothCodeValidation;
        private Validation _DentistFeeValidation;
        private Validation _LabChargeValidation;
        /// <summary>
        /// The V toggle is built with two strings and the others with one; GetToothSurface and
        /// LoadToothSurfaces use only each toggle's Value.
        /// </summary>
        private ToothSurfaceObservable _ToothSurfaceV = new ToothSurfaceObservable("V(B)", "V");
        private ToothSurfaceObservable _ToothSurfaceO = new ToothSurfaceObservable("O");
        private ToothSurfaceObservable _ToothSurfaceL = new ToothSurfaceObservable("L");
        private ToothSurfaceObservable _ToothSurfaceD = new ToothSurfaceObservable("D");
        private ToothSurfaceObservable _ToothSurfaceM = new ToothSurfaceObservable("M");
        private ToothSurfaceObservable _ToothSurfaceI = new ToothSurfaceObservable("I");
        private Validation _ToothSurfaceValidation;
        private bool _ToothSurfaceValid;

        public AddDentalExpenseViewModel()
        {
            // All six toggles share one handler, so picking or clearing any surface re-checks the
            // limit set by the procedure lookup.
            ToothSurfaceD.OnSelectionChanged =
            ToothSurfaceI.OnSelectionChanged =
            ToothSurfaceL.OnSelectionChanged =
            ToothSurfaceM.OnSelectionChanged =
            ToothSurfaceO.OnSelectionChanged =
            ToothSurfaceV.OnSelectionChanged = ToothCodeSelectionChanged;

            // COB stays off until a procedure lookup succeeds, which then copies HasCob from the
            // shared claim state.
            HasCob = false;
        }

        public bool LabChargeVisible { get { return _LabChargeVisible; } set { SetProperty(ref _LabChargeVisible, value, "LabChargeVisible"); } }
        public bool ToothSurfaceVisible { get { return _ToothSurfaceVisible; } set { SetProperty(ref _ToothSurfaceVisible, value, "ToothSurfaceVisible"); } }
        public bool ToothCodeVisible { get { return _ToothCodeVisible; } set { SetProperty(ref _ToothCodeVisible, value, "ToothCodeVisible"); } }
        public bool ToothCodeValid { get { return _ToothCodeValid; } set { SetProperty(ref _ToothCodeValid, value, "ToothCodeValid"); } }
        public bool ProcedureCodeValid { get { return _ProcedureCodeValid; } set { SetProperty(ref _ProcedureCodeValid, value, "ProcedureCodeValid"); } }
        public string TotalReceiptValue { get { return _TotalReceiptValue; } set { SetProperty(ref _TotalReceiptValue, value, "TotalReceiptValue"); } }        

        /// <summary>
        /// Every assignment, including those made while loading an edit, starts
        /// LookupProcedureCode, which is async void, so the setter returns before any server call
        /// finishes.
        /// </summary>
        public string ProcedureCode { get { return _ProcedureCode; } set { SetProperty(ref _ProcedureCode, value, "ProcedureCode"); LookupProcedureCode(); } }
        public Validation ProcedureCodeValidation { get { return _ProcedureCodeValidation; } set { SetProperty(ref _ProcedureCodeValidation, value, "ProcedureCodeValidation"); } }
        /// <summary>
        /// As with ProcedureCode, each assignment starts LookupToothCode without awaiting it.
        /// </summary>
        public string ToothCode { get { return _ToothCode; } set { SetProperty(ref _ToothCode, value, "ToothCode"); LookupToothCode(); } }
        public Validation ToothCodeValidation { get { return _ToothCodeValidation; } set { SetProperty(ref _ToothCodeValidation, value, "ToothCodeValidation"); } }
        /// <summary>
        /// The fee and lab charge setters recompute TotalReceiptValue on every change, and
        /// OnCobChanged does the same for COB changes.
        /// </summary>
        public string DentistFee { get { return _DentistFee; } set { SetProperty(ref _DentistFee, value, "DentistFee"); CalculateTotalReceiptValue(); } }
        public Validation DentistFeeValidation { get { return _DentistFeeValidation; } set { SetProperty(ref _DentistFeeValidation, value, "DentistFeeValidation"); } }
        public string LabCharge { get { return _LabCharge; } set { SetProperty(ref _LabCharge, value, "LabCharge"); CalculateTotalReceiptValue(); } }
        // The lab charge counts only while its field is shown (the procedure code allows a lab fee).
        private decimal LabChargeAmount => LabChargeVisible ? LabCharge.ToDecimal(0) : 0;
        public Validation LabChargeValidation { get { return _LabChargeValidation; } set { SetProperty(ref _LabChargeValidation, value, "LabChargeValidation"); } }
        public ToothSurfaceObservable ToothSurfaceV { get { return _ToothSurfaceV; } set { SetProperty(ref _ToothSurfaceV, value, "ToothSurfaceV"); } }
        public ToothSurfaceObservable ToothSurfaceO { get { return _ToothSurfaceO; } set { SetProperty(ref _ToothSurfaceO, value, "ToothSurfaceO"); } }
        public ToothSurfaceObservable ToothSurfaceL { get { return _ToothSurfaceL; } set { SetProperty(ref _ToothSurfaceL, value, "ToothSurfaceL"); } }
        public ToothSurfaceObservable ToothSurfaceD { get { return _ToothSurfaceD; } set { SetProperty(ref _ToothSurfaceD, value, "ToothSurfaceD"); } }
        public ToothSurfaceObservable ToothSurfaceM { get { return _ToothSurfaceM; } set { SetProperty(ref _ToothSurfaceM, value, "ToothSurfaceM"); } }
        public ToothSurfaceObservable ToothSurfaceI { get { return _ToothSurfaceI; } set { SetProperty(ref _ToothSurfaceI, value, "ToothSurfaceI"); } }
        public Validation ToothSurfaceValidation { get { return _ToothSurfaceValidation; } set { SetProperty(ref _ToothSurfaceValidation, value, "ToothSurfaceValidation"); } }


        protected override void OnCobChanged()
        {
            CalculateTotalReceiptValue();
        }

        /// <summary>
        /// Example: a fee of 120 plus a shown lab charge of 30 gives 150; with COB on and a COB
        /// amount of 50 the total is 100, formatted with ToCurrency. A hidden lab field adds
        /// nothing even if it still holds text.
        /// </summary>
        private void CalculateTotalReceiptValue()
        {
            var total = DentistFee.ToDecimal() + LabChargeAmount;

            if (HasCob)
            {
                total -= CobAmount.ToDecimal();
            }

            TotalReceiptValue = total.ToCurrency();
        }

        /// <summary>
        /// ClaimLineId starts at 0; DentalExpensesViewModel renumbers the lines from 1 after each
        /// save. TotalCharges uses the same sum as TotalReceiptValue, so a fee of 120, lab charge
        /// of 30 and COB of 50 give 100.
        /// </summary>
        protected override DentalClaimLineWithServerResult CreateLineItem()
        {
            var item =  new DentalClaimLineWithServerResult
            {
                ClaimLineId = 0,
                ServiceDate = ServiceDate,
                DentalInfo = new DentalClaimLineInfo
                {
                    LaboratoryFees = LabChargeAmount,
                    ProcedureCode = ProcedureCode,
                    ProcedureFees = DentistFee.ToDecimal(),
                    ToothCode = ToothCode,
                    ToothSurface = GetToothSurface(),
                    TotalCharges = LabChargeAmount + DentistFee.ToDecimal()
                },
                ServerResponse = _procedureCodeResult
            };

            if (HasCob)
            {
                item.COBField = new COBField { COBAmount = CobAmount.ToDecimal() };
                item.DentalInfo.TotalCharges -= item.COBField.COBAmount;
            }

            return item;
        }

        /// <summary>
        /// Restores a saved line for editing. The procedure and tooth code setters start their
        /// lookups, which return at once when LoadingFromEdit is true. Field visibility then comes
        /// from the saved ServerResponse instead.
        /// </summary>
        protected override void SetItemToEditInternal(DentalClaimLineWithServerResult item)
        {
            // HasCob is read before the fee setters run, because each of them recomputes the total
            // using it.
            HasCob = ApplicationState.SubmitNewClaimState.HasCob.GetValueOrDefault();
            ServiceDate = item.ServiceDate;
            ProcedureCode = item.DentalInfo.ProcedureCode;
            ToothCode = item.DentalInfo.ToothCode;
            
            DentistFee = item.DentalInfo.ProcedureFees.ToCurrency();
            LabCharge = item.DentalInfo.LaboratoryFees.ToCurrency();
            // The COB amount is copied only when COB is on and the line carries a COB field.
            if (HasCob && item.COBField != null)
            {
                CobAmount = item.COBField.COBAmount.ToString();
            }

            // This is assigned before the surfaces are restored; ToothCodeSelectionChanged, the
            // handler on each surface, reads NumSurfaces from this result.
            _procedureCodeResult = item.ServerResponse;

            LoadToothSurfaces(item);
            // These flags are set true directly because no lookup runs while editing; otherwise
            // ValidateInternal would reject the restored five-character code, the two-character
            // tooth code and the shown surfaces.
            ProcedureCodeValid = true;
            ToothCodeValid = true;
            ToothSurfaceValid = true;

            // Re-applies visibility from the saved lookup result instead of a new server call.
            UpdateUiFromProcCodeResult(item.ServerResponse);
            if (ToothCodeVisible)
            {
                ToothCodeValid = true;
            }
            if (ToothSurfaceVisible)
            {
                ToothSurfaceValid = true;
            }
        }

        public bool ToothSurfaceValid { get { return _ToothSurfaceValid; } set { SetProperty(ref _ToothSurfaceValid, value, "ToothSurfaceValid"); } }

        /// <summary>
        /// Results are combined with the non-short-circuiting &amp;=, so every check still runs
        /// after an earlier one fails.
        /// </summary>
        protected override bool ValidateInternal()
        {
            bool valid = true;

            // The COB check runs only while no COB message is already set. It compares the COB
            // amount with the fee plus the lab charge when shown; for example, a COB of 150
            // against a fee of 120 and lab charge of 30 meets the >= condition.
            if (HasCob && CobAmountValidation == null)
            {
                valid &= PerformFieldValidation(() => CobAmount.ToDouble() >= DentistFee.ToDouble() + (LabChargeVisible ? LabCharge.ToDouble(0) : 0), "CobAmount", v => CobAmountValidation = v);
            }

            // A non-empty code gets a length check under the key ProcedureCode. An empty one goes
            // through the ProcedureCodeEmpty key, and in that branch the length is always 0.
            if (ProcedureCode.Length > 0)
            {
                valid &= PerformFieldValidation(() => ProcedureCode.Length < 5, "ProcedureCode", v => ProcedureCodeValidation = v);
            }
            else
            {
                valid &= PerformFieldValidation(() => ProcedureCode.Length == 0, "ProcedureCodeEmpty", v => ProcedureCodeValidation = v);
            }

            // A full five-character code also needs the server lookup to have passed, as recorded
            // in ProcedureCodeValid.
            if (ProcedureCode.Length == 5)
            {
                valid &= ProcedureCodeValid;
            }

            // The tooth code length check and lookup flag count only while the field is shown. A
            // two-character code still needs ToothCodeValid below even when the field is hidden.
            if (ToothCodeVisible)
            {
                valid &= PerformFieldValidation(() => ToothCode.Length < 2, "ToothCode", v => ToothCodeValidation = v);
                valid &= ToothCodeValid;
            }

            if (ToothCode.Length == 2)
            {
                valid &= ToothCodeValid;
            }

            if (ToothSurfaceVisible)
            {
                // Compares the selected count with NumSurfaces from the lookup and formats that
                // number into the ToothSurface message, e.g. one toggle chosen when the code calls
                // for two.
                valid &= PerformFieldValidation(() => TotalToothSurfacesSelected < _procedureCodeResult.NumSurfaces, () => string.Format(StringResources.GetErrorMessage("ToothSurface"), _procedureCodeResult.NumSurfaces), v => ToothSurfaceValidation = v);

                valid &= ToothSurfaceValid;
            }

            if (ToothSurfaceVisible && TotalToothSurfacesSelected == _procedureCodeResult.NumSurfaces)
            {
                valid &= ToothSurfaceValid;
            }
            // The fee is checked in two stages: first for empty or non-positive, then, only if
            // that left DentistFeeValidation null, for a value above 10000. The lab charge follows
            // the same pattern while it is shown.
            valid &= PerformFieldValidation(() => string.IsNullOrEmpty(DentistFee) || DentistFee.ToDecimal() <= 0, "DentistFee", v => DentistFeeValidation = v);
            if (DentistFeeValidation == null)
            {
                valid &= PerformFieldValidation(() => DentistFee.ToDecimal() > 10000, "DentistFeeExceedLimit", v => DentistFeeValidation = v);
            }

            if (LabChargeVisible)
            {
                valid &= PerformFieldValidation(() => string.IsNullOrEmpty(LabCharge) || LabCharge.ToDecimal() <= 0, "LabCharge", v => LabChargeValidation = v);
                if (LabChargeValidation == null)
                {
                    valid &= PerformFieldValidation(() => LabCharge.ToDecimal() > 10000, "LabChargeExceedLimit", v => LabChargeValidation = v);
                }
            }

            return valid;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Calls the server only when not loading an edit, IsNotBusy holds and the code is exactly
        /// five characters. A shorter code hides the lookup-driven fields and turns COB off; a
        /// longer code, or one entered while busy, changes nothing.
        /// </summary>
        private async void LookupProcedureCode()
        {
            if (LoadingFromEdit)
                return;

            if (IsNotBusy && ProcedureCode.Length == 5)
            {
                // LookupToothCode sets the same IsBusy flag, and both methods check IsNotBusy
                // before calling the server.
                IsBusy = true;
                try
                {
                    _procedureCodeResult = await ApiServicesManager.Default.ClaimsApiService.ValidateDentalProcedureCode(ProcedureCode);
                    ProcedureCodeValid = true;
                    ProcedureCodeValidation = null;
                    UpdateUiFromProcCodeResult(_procedureCodeResult);
                    // COB is re-enabled from the claim state only after a successful lookup.
                    HasCob = ApplicationState.SubmitNewClaimState.HasCob.GetValueOrDefault();
                }
                catch (ApiException apiException)
                {
                    // A rejected code hides the dependent fields. HandleApiException receives this
                    // method and a callback that puts the server's error text in
                    // ProcedureCodeValidation.
                    ProcedureCodeValid = false;
                    ToothCodeVisible = false;
                    LabChargeVisible = false;
                    ToothSurfaceVisible = false;
                    HandleApiException(apiException, LookupProcedureCode, (error) =>
                        {
                            ProcedureCodeValidation = new Validation { IsValid = false, Message = error.Error };
                        });
                }
                catch (Exception ex)
                {
                    // Any other failure shows an alert with the exception message and reports the
                    // exception to App Center; ProcedureCodeValid keeps its previous value.
                    await DisplayAlert("Error", "Unable to lookup procedure code, following error occured and has been logged.\r\nError:" + ex.Message);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                }
                finally
                {
                    // IsBusy is cleared on every path so that later lookups can run.
                    IsBusy = false;
                }
            }
            else
            {
                if (ProcedureCode.Length < 5)
                {
                    ProcedureCodeValid = false;
                    ToothCodeVisible = false;
                    LabChargeVisible = false;
                    HasCob = false;
                    ToothSurfaceVisible = false;
                }
            }
        }

        /// <summary>
        /// Both a fresh lookup and edit loading use this method, so they derive visibility the same
        /// way; a NumSurfaces of 0 hides the surface toggles.
        /// </summary>
        void UpdateUiFromProcCodeResult(DentalExpenses result)
        {
            LabChargeVisible = result.LabAllowed == "3";
            ToothSurfaceVisible = result.NumSurfaces > 0;
            ToothCodeVisible = result.TreatmentSite == "1";
        }

        /// <summary>
        /// Checks the tooth code together with the current procedure code once it reaches two
        /// characters. A shorter code is marked invalid and a longer one changes nothing. A
        /// rejected lookup sets both the message and ToothCodeValid to false, while other errors
        /// leave the flag unchanged.
        /// </summary>
        private async void LookupToothCode()
        {
            if (LoadingFromEdit)
                return;

            if (IsNotBusy && ToothCode.Length == 2)
            {
                IsBusy = true;

                try
                {
                    await ApiServicesManager.Default.ClaimsApiService.ValidateToothCode(ToothCode, ProcedureCode);
                    ToothCodeValidation = null;
                    ToothCodeValid = true;
                }
                catch (ApiException apiException)
                {
                    HandleApiException(apiException, LookupToothCode, (error) =>
                        {
                            ToothCodeValidation = new Validation { IsValid = false, Message = error.Error };
                            ToothCodeValid = false;
                        });
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", "Unable to lookup tooth code, following error occured and has been logged.\r\nError:" + ex.Message);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            }
            else if (ToothCode.Length < 2)
            {
                ToothCodeValid = false;
            }
        }

        /// <summary>
        /// Reverses GetToothSurface by testing whether each toggle's Value appears as a substring
        /// of the saved surface string.
        /// </summary>
        private void LoadToothSurfaces(DentalClaimLine cl)
        {
            ToothSurfaceD.Selected = cl.DentalInfo.ToothSurface.Contains(ToothSurfaceD.Value);
            ToothSurfaceI.Selected = cl.DentalInfo.ToothSurface.Contains(ToothSurfaceI.Value);
            ToothSurfaceL.Selected = cl.DentalInfo.ToothSurface.Contains(ToothSurfaceL.Value);
            ToothSurfaceM.Selected = cl.DentalInfo.ToothSurface.Contains(ToothSurfaceM.Value);
            ToothSurfaceO.Selected = cl.DentalInfo.ToothSurface.Contains(ToothSurfaceO.Value);
            ToothSurfaceV.Selected = cl.DentalInfo.ToothSurface.Contains(ToothSurfaceV.Value);
        }

        /// <summary>
        /// Joins the selected values with no separator in the fixed order V, O, L, D, M, I,
        /// whatever order they were tapped in.
        /// </summary>
        private string GetToothSurface()
        {
            string rtn = "";

            if (ToothSurfaceV.Selected)
                rtn += ToothSurfaceV.Value;
            if (ToothSurfaceO.Selected)
                rtn += ToothSurfaceO.Value;
            if (ToothSurfaceL.Selected)
                rtn += ToothSurfaceL.Value;
            if (ToothSurfaceD.Selected)
                rtn += ToothSurfaceD.Value;
            if (ToothSurfaceM.Selected)
                rtn += ToothSurfaceM.Value;
            if (ToothSurfaceI.Selected)
                rtn += ToothSurfaceI.Value;

            return rtn;
        }

        /// <summary>
        /// Enforces the surface count from the lookup. With NumSurfaces 2 and O and M picked, the
        /// other four toggles are disabled and ToothSurfaceValid becomes true; clearing M
        /// re-enables all six and sets it false. A count of 0 leaves the toggles untouched.
        /// </summary>
        void ToothCodeSelectionChanged(ToothSurfaceObservable item)
        {
            var totalSurfaces = _procedureCodeResult.NumSurfaces;
            if (totalSurfaces == 0)
                return;


            if (TotalToothSurfacesSelected == totalSurfaces)
            {
                if (!ToothSurfaceD.Selected)
                    ToothSurfaceD.Enabled = false;
                if (!ToothSurfaceI.Selected)
                    ToothSurfaceI.Enabled = false;
                if (!ToothSurfaceL.Selected)
                    ToothSurfaceL.Enabled = false;
                if (!ToothSurfaceM.Selected)
                    ToothSurfaceM.Enabled = false;
                if (!ToothSurfaceO.Selected)
                    ToothSurfaceO.Enabled = false;
                if (!ToothSurfaceV.Selected)
                    ToothSurfaceV.Enabled = false;

                ToothSurfaceValid = true;
            }
            else
            {
                ToothSurfaceD.Enabled = true;
                ToothSurfaceI.Enabled = true;
                ToothSurfaceL.Enabled = true;
                ToothSurfaceM.Enabled = true;
                ToothSurfaceO.Enabled = true;
                ToothSurfaceV.Enabled = true;

                ToothSurfaceValid = false;
            }
        }

        /// <summary>
        /// Counts the selected toggles, from 0 to 6; both the surface handler and validation read
        /// it.
        /// </summary>
        int TotalToothSurfacesSelected
        {
            get
            {
                int total = 0;

                total += ToothSurfaceD.Selected ? 1 : 0;
                total += ToothSurfaceI.Selected ? 1 : 0;
                total += ToothSurfaceL.Selected ? 1 : 0;
                total += ToothSurfaceM.Selected ? 1 : 0;
                total += ToothSurfaceO.Selected ? 1 : 0;
                total += ToothSurfaceV.Selected ? 1 : 0;

                return total;
            }
        }
        #endregion
    }
}
