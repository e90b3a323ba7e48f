/*
 * A dental claim entry view that forwards its delete and edit button taps to commands supplied by
 * the parent, passing its own binding context (the claim item) as the parameter. The constructor
 * wires the inner buttons after InitializeComponent creates them.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DentalClaimControl : ContentView {

        /// <summary>
        /// The default is null, so no command exists until the parent binds or assigns one.
        /// </summary>
        public new static BindableProperty DeleteCommandProperty = BindableProperty.Create(
           propertyName: "DeleteCommand",
           returnType: typeof(Command),
           declaringType: typeof(DentalClaimControl),
           defaultValue: null,
           propertyChanged: null
       );

        public new static BindableProperty EditCommandProperty = BindableProperty.Create(
           propertyName: "EditCommand",
           returnType: typeof(Command),
           declaringType: typeof(DentalClaimControl),
           defaultValue: null,
           propertyChanged: null
       );

        public Command DeleteCommand {
            get { return (Command)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public Command EditCommand {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        public DentalClaimControl() {
            InitializeComponent();

            // The command is read at tap time, so one bound after construction still works, and a
            // tap with none set does nothing.
            deleteButton.Command = new Command(() => DeleteCommand?.Execute(this.BindingContext));
            editButton.Command = new Command(() => EditCommand?.Execute(this.BindingContext));
        }
    }
}
