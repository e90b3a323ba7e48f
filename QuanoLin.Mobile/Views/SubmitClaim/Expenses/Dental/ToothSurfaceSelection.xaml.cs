/*
 * Shows a validation message inside the view's container grid: setting the Validation bindable
 * property to an invalid result adds a Label there, and setting it to null or a valid result
 * removes it. The label is built once and reused while it stays shown, with only its text
 * refreshed, so the _validationLabel field also records whether the message is currently on
 * screen.
 */
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace QuanoLin.Mobile.Views.SubmitClaim.Expenses.Dental
{
    public partial class ToothSurfaceSelection : ContentView
    {
        /// <summary>
        /// Null whenever no message is shown; AddValidationLabel and RemoveValidationLabel keep it
        /// in step with container's children.
        /// </summary>
        private Label _validationLabel;

        public ToothSurfaceSelection()
        {
            InitializeComponent();
        }

        #region Validation

        public static BindableProperty ValidationProperty =
            BindableProperty.Create(
                nameof(Validation),
                typeof(SymeFen.Mobile.Controls.Validation),
                typeof(ToothSurfaceSelection),
                null,
                BindingMode.OneWay,
                null,
                HandleValidationPropertyChanged);

        public SymeFen.Mobile.Controls.Validation Validation
        {
            get { return (SymeFen.Mobile.Controls.Validation)GetValue(ValidationProperty); }
            set { SetValue(ValidationProperty, value); }
        }

        private static void HandleValidationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var popover = (ToothSurfaceSelection)bindable;
            var validation = (SymeFen.Mobile.Controls.Validation)newValue;

            // The null test comes first so IsValid is never read through a null reference; a
            // missing validation is treated like a valid one and clears the label.
            if (newValue == null || validation.IsValid)
                popover.RemoveValidationLabel();
            else
                popover.AddValidationLabel();
        }

        public static BindableProperty IsValidProperty =
            BindableProperty.Create(
                nameof(IsValid),
                typeof(bool),
                typeof(ToothSurfaceSelection),
                true,
                BindingMode.OneWay,
                null,
                HandleIsValidPropertyChanged);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
        
        private static void HandleIsValidPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var popover = (ToothSurfaceSelection)bindable;
            var isValid = (bool) newValue;
        }

        private void AddValidationLabel()
        {
            if (_validationLabel == null)
            {
                _validationLabel = new Label
                {
                    Text = Validation.Message,
                    TextColor = Validation.Color,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
                };
                // Row 2, starting at column 0 and spanning four columns of container.
                Grid.SetRow(_validationLabel, 2);
                Grid.SetColumn(_validationLabel, 0);
                Grid.SetColumnSpan(_validationLabel, 4);
                container.Children.Add(_validationLabel);
            }
            else
            {
                // Only the text is refreshed on later invalid results; the color stays as it was
                // when the label was first built.
                _validationLabel.Text = Validation.Message;
            }
        }

        private void RemoveValidationLabel()
        {
            if (_validationLabel != null)
            {
                container.Children.Remove(_validationLabel);
                // Clearing the field makes the next invalid validation build and add a new label
                // instead of editing one already removed from container.
                _validationLabel = null;
            }
        }

        #endregion
    }
}
