/*
 * Runs the form for entering one dental expense line. Each entry's Return key moves focus to the
 * next field the view model shows, and the last field triggers the view model's add command. The
 * view model owns validity and visibility, and it gets the caller's add and cancel callbacks. The
 * edit constructor chains to the base constructor first, so the item is loaded only after all
 * handlers are wired.
 */
using System;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddDentalExpenseView : AddDentalExpenseViewXaml
    {
        public AddDentalExpenseView(DentalClaimLineWithServerResult item, Action<DentalClaimLineWithServerResult> addCallback, Action cancelCallback)
            : this(addCallback, cancelCallback)
        {
            ViewModel.SetItemToEdit(item);
        }

        public AddDentalExpenseView(Action<DentalClaimLineWithServerResult> addCallback, Action cancelCallback)
        {
            InitializeComponent();
            InitializeInternal(false, true);
            On<iOS>().SetUseSafeArea(true);

            procedureCode.ReturnCommand = new Command(() =>
            {
                // An invalid procedure code leaves focus where it is, so the user must correct it
                // before moving on.
                if (ViewModel.ProcedureCodeValid)
                {
                    if (ViewModel.ToothCodeVisible)
                    {
                        toothCode.Focus();
                    }
                    else
                    {
                        dentistFee.Focus();
                    }
                }                    
            });

            toothCode.ReturnCommand = new Command(dentistFee.Focus);
            dentistFee.ReturnCommand = new Command(() =>
            {
                // The order is lab charge, then coordination of benefits, then submit. Hidden
                // fields are skipped.
                if (ViewModel.LabChargeVisible)
                {
                    labCharge.Focus();
                }
                else if (ViewModel.HasCob)
                {
                    cob.Focus();
                }
                else
                {
                    ViewModel.AddTappedCommand.Execute(null);
                }
            });

            labCharge.ReturnCommand = new Command(() =>
            {
                if (ViewModel.HasCob)
                {
                    cob.Focus();
                }
                else
                {
                    ViewModel.AddTappedCommand.Execute(null);
                }
            });

            ViewModel.AddCallBack = addCallback;
            ViewModel.CancelCallback = cancelCallback;

            // The final field submits directly instead of moving focus.
            cob.ReturnCommand = ViewModel.AddTappedCommand;

            cob.FocusedCommand(() =>
            {
                // When the field holds zero formatted as currency, all of its text is selected, so
                // typing replaces the zero instead of appending to it.
                if (cob.Text == StringExtensions.ToCurrency("0", 2))
                {
                    cob.Entry.CursorPosition = 0;
                    cob.Entry.SelectionLength = cob.Entry.Text.Length;
                }
            });
        }
    }
}
