/*
 * Builds a drug-expense entry page that starts blank or loads an existing claim line for editing,
 * chains the keyboard Return key from field to field so the last field submits, and passes the add
 * and cancel callbacks to the view model. When the view model reports COB, the cob field joins the
 * end of that chain and gets its default zero selected on focus.
 */
namespace QuanoLin.Mobile.Views.SubmitClaim
{
    using ViewModels.SubmitClaim;
    using Data.Models.SubmitAClaim;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.PlatformConfiguration;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddDrugExpenseView : AddDrugExpenseViewXaml
    {
        #region Constructors

        /// <summary>
        /// Chains to the blank constructor, so the item is loaded only after fields, commands and
        /// callbacks are wired.
        /// </summary>
        public AddDrugExpenseView(DrugClaimLine item, Action<DrugClaimLine> addCallback, Action cancelCallback) : this(addCallback, cancelCallback)
        {
            ViewModel.SetItemToEdit(item);
        }

        public AddDrugExpenseView(Action<DrugClaimLine> addCallback, Action cancelCallback)
        {
            InitializeComponent();

            InitializeInternal(false, true);

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), true);

            AssignReturnCommands();

            AssignVmCallbacks(addCallback, cancelCallback);

            SetCobValueFocusCommand();
        }

        #endregion

        #region Private helpers

        private void AssignReturnCommands()
        {
            din.ReturnCommand = new Command(() => rx.Focus());
            rx.ReturnCommand = new Command(() => daySupply.Focus());
            // Return on day supply opens the quantity-type picker by reusing its tap command;
            // dismissing the picker then moves focus to quantity.
            daySupply.ReturnCommand = quantityType.TappedCommand;
            quantityType.PickerDismissedCommand = new Command(() => drugQuantity.Focus());
            drugQuantity.ReturnCommand = new Command(() => drugCost.Focus());
            drugCost.ReturnCommand = new Command(() => DispenseFee.Focus());

            // The last field in the chain submits through the add command, so with COB the cob
            // field submits rather than the dispense fee.
            if (ViewModel.HasCob)
            {
                DispenseFee.ReturnCommand = new Command(() => cob.Focus());
                cob.ReturnCommand = ViewModel.AddTappedCommand;
            }
            else
            {
                DispenseFee.ReturnCommand = ViewModel.AddTappedCommand;
            }
        }

        private void AssignVmCallbacks(Action<DrugClaimLine> addCallback, Action cancelCallback)
        {
            ViewModel.AddCallBack = addCallback;
            ViewModel.CancelCallback = cancelCallback;
        }

        private void SetCobValueFocusCommand()
        {
            if (ViewModel.HasCob)
                cob.FocusedCommand(SelectZeroCobAmount);
        }

        private void SelectZeroCobAmount()
        {
            // Zero formatted as two-decimal currency is the value compared; when the field still
            // holds it, all text is selected so typing replaces it.
            if (cob.Text == @"0".ToCurrency(2))
            {
                cob.Entry.CursorPosition = 0;
                cob.Entry.SelectionLength = cob.Entry.Text.Length;
            }
        }

        #endregion
    }
}
