/*
 * Sets up the form that adds or edits an extended health care expense line. The view model
 * receives the add and cancel callbacks. The return key and picker dismissal move focus from field
 * to field, ending in the view model's add command. The second constructor does all the wiring.
 * The editing constructor runs it first, then loads the existing line.
 */
using System;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Controls;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddEhcExpenseView : AddEhcExpenseViewXaml
    {
      
        #region Constructors

        /// <summary>
        /// Chaining runs all setup before SetItemToEdit, so the loaded item meets a fully wired
        /// view model.
        /// </summary>
        public AddEhcExpenseView(ExtendedHealthCareLine item, Action<ExtendedHealthCareLine> addCallback, Action cancelCallback) : this(addCallback, cancelCallback)
        {
            this.ViewModel.SetItemToEdit(item);
        }

        public AddEhcExpenseView(Action<ExtendedHealthCareLine> addCallback, Action cancelCallback)
        {
            InitializeComponent();

            InitializeInternal(false, true);

            On<iOS>().SetUseSafeArea(true);
            this.ViewModel.AddCallBack = addCallback;
            this.ViewModel.CancelCallback = cancelCallback;
            this.expenseTypes.PickerDismissedCommand = new Command(() => this.submittedAmount.Focus());

            // With COB, Return moves amount to cob, then adds. Without it, Return on the amount
            // adds at once.
            if (this.ViewModel.HasCob)
            {
                this.submittedAmount.ReturnCommand = new Command(() => cob.Focus());
                this.cob.ReturnCommand = this.ViewModel.AddTappedCommand;
            }
            else
            {
                this.submittedAmount.ReturnCommand = this.ViewModel.AddTappedCommand;
            }
            if (this.ViewModel.HasCob)
            {
                cob.FocusedCommand(() =>
                {
                    // When cob holds zero as ToCurrency formats it, the whole text is selected so
                    // typing replaces it.
                    if (cob.Text == "0".ToCurrency())
                    {
                        cob.Entry.CursorPosition = 0;
                        cob.Entry.SelectionLength = cob.Entry.Text.Length;
                    }
                });
            }           
        }

        #endregion

      
    }
}
