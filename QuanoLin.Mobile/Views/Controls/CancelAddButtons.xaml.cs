/*
 * A Xamarin.Forms StackLayout control pairing a done button and a cancel button whose command and
 * caption come from outside through four bindable properties. Each property has a static change
 * callback that casts the owner and copies the new value onto the matching button built by the
 * XAML, so the buttons always show the last value set on the control.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelAddButtons : StackLayout
    {
        public CancelAddButtons()
        {
            // Builds the XAML tree and fills the doneButton and cancelButton fields that every
            // change callback below dereferences.
            InitializeComponent();
        }

        /// <summary>
        /// The callback fires only when the stored value actually changes, so assigning null while
        /// the value is still the default null leaves the button untouched.
        /// </summary>
        public static BindableProperty DoneButtonTappedCommandProperty = BindableProperty.Create(
            "DoneButtonTappedCommand",
            typeof(Command),
        typeof(CancelAddButtons),
        defaultValue: default(Command),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: HandleDoneButtonTappedCommandPropertyChanged);

        static void HandleDoneButtonTappedCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CancelAddButtons)bindable;
            // A null new value passes through the cast and clears the button's command.
            var command = (Command)newValue;
            view.doneButton.Command = command;
        }

        public static BindableProperty CancelButtonTappedCommandProperty = BindableProperty.Create(
            "CancelButtonTappedCommand",
            typeof(Command),
        typeof(CancelAddButtons),
        defaultValue: default(Command),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: HandleCancelButtonTappedCommandPropertyChanged);

        static void HandleCancelButtonTappedCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CancelAddButtons)bindable;
            var command = (Command)newValue;
            view.cancelButton.Command = command;
        }
        /// <summary>
        /// Same forwarding pattern as the commands, but for the done button's caption.
        /// </summary>
        public static BindableProperty DoneButtonTextProperty = BindableProperty.Create(
          "DoneButtonText",
          typeof(string),
      typeof(CancelAddButtons),
      defaultValue: default(string),
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: HandleDoneButtonTextPropertyChanged);

        static void HandleDoneButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CancelAddButtons)bindable;
            var text = (string)newValue;
            view.doneButton.Text = text;
        }

        public static BindableProperty CancelButtonTextProperty = BindableProperty.Create(
          "CancelButtonText",
          typeof(string),
      typeof(CancelAddButtons),
      defaultValue: default(string),
      defaultBindingMode: BindingMode.TwoWay,
      propertyChanged: HandleCancelButtonTextPropertyChanged);

        static void HandleCancelButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (CancelAddButtons)bindable;
            var text = (string)newValue;
            // A null caption is copied as is, so the cancel button shows no text.
            view.cancelButton.Text = text;
        }

        /// <summary>
        /// Setting goes through SetValue so the change callback updates the button; getting returns
        /// the stored value, not the button's current Text.
        /// </summary>
        public string CancelButtonText
        {
            get { return (string)GetValue(CancelButtonTextProperty); }
            set { SetValue(CancelButtonTextProperty, value); }
        }

        public string DoneButtonText
        {
            get { return (string)GetValue(DoneButtonTextProperty); }
            set { SetValue(DoneButtonTextProperty, value); }
        }

        public Command CancelButtonTappedCommand
        {
            get { return (Command)GetValue(CancelButtonTappedCommandProperty); }
            set { SetValue(CancelButtonTappedCommandProperty, value); }
        }

        public Command DoneButtonTappedCommand
        {
            get { return (Command)GetValue(DoneButtonTappedCommandProperty); }
            set { SetValue(DoneButtonTappedCommandProperty, value); }
        }

    }

}
