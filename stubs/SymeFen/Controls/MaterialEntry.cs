// Stand-in for SymeFen.Mobile.Controls.MaterialEntry and MaterialDatePicker: written from the app's callers.
// Floating-label inputs built from ordinary Xamarin.Forms views (Label, Entry, DatePicker) so a host can show and drive them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;

namespace SymeFen.Mobile.Controls
{
    /// <summary>
    /// MaterialEntry wraps an inner Entry, exposed through the Entry property, and two-way binds
    /// its text to Text, while placeholder, keyboard, return type, password and text colour
    /// settings flow one way onto it. The label above the field shows only while Text is non-empty
    /// and takes AccentColor while the Entry has focus, otherwise UnfocusedColor; it refreshes on
    /// text, colour and focus changes. Actions registered through FocusedCommand and
    /// UnfocusedCommand run in registration order after each refresh, until ClearFocusedCommands
    /// empties both lists. The Entry's Completed event runs ReturnCommand. MaterialDatePicker keeps
    /// Text as a string: picking a date formats it with CustomDateFormat in the current culture,
    /// and setting Text parses it back into the picker, first exactly and then loosely, leaving the
    /// picker unchanged if both fail. The _syncing flag keeps these picker updates from writing
    /// Text back.
    /// </summary>
    public class MaterialEntry : ContentView
    {
        public static readonly BindableProperty TextProperty = Create<string>(nameof(Text), null, BindingMode.TwoWay, e => e.UpdateLabel());
        public static readonly BindableProperty PlaceholderProperty = Create<string>(nameof(Placeholder));
        public static readonly BindableProperty ValidationProperty = Create<Validation>(nameof(Validation), null, BindingMode.OneWay, e => e._validationLabel.ShowValidation(e.Validation));
        public static readonly BindableProperty KeyboardProperty = Create(nameof(Keyboard), Keyboard.Default);
        public static readonly BindableProperty ReturnTypeProperty = Create(nameof(ReturnType), ReturnType.Default);
        public static readonly BindableProperty ReturnCommandProperty = Create<ICommand>(nameof(ReturnCommand));
        public static readonly BindableProperty IsPasswordProperty = Create(nameof(IsPassword), false);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default);
        public static readonly BindableProperty AccentColorProperty = Create(nameof(AccentColor), Color.Default, BindingMode.OneWay, e => e.UpdateLabel());
        public static readonly BindableProperty UnfocusedColorProperty = Create(nameof(UnfocusedColor), Color.Default, BindingMode.OneWay, e => e.UpdateLabel());

        readonly Label _placeholderLabel = new Label();
        readonly Label _validationLabel = new Label { IsVisible = false };
        readonly List<Action> _focusedActions = new List<Action>();
        readonly List<Action> _unfocusedActions = new List<Action>();

        public MaterialEntry()
        {
            Entry = new Entry();
            Entry.Bind(Entry.TextProperty, this, nameof(Text), BindingMode.TwoWay);
            Entry.Bind(Entry.PlaceholderProperty, this, nameof(Placeholder));
            Entry.Bind(Entry.KeyboardProperty, this, nameof(Keyboard));
            Entry.Bind(Entry.ReturnTypeProperty, this, nameof(ReturnType));
            Entry.Bind(Entry.IsPasswordProperty, this, nameof(IsPassword));
            Entry.Bind(Entry.TextColorProperty, this, nameof(TextColor));
            _placeholderLabel.Bind(Label.TextProperty, this, nameof(Placeholder));
            Entry.Completed += (s, e) => ReturnCommand.Run();
            Entry.Focused += (s, e) => OnFocusChanged(_focusedActions);
            Entry.Unfocused += (s, e) => OnFocusChanged(_unfocusedActions);
            Content = new StackLayout { Spacing = 0, Children = { _placeholderLabel, Entry, _validationLabel } };
            UpdateLabel();
        }

        public Entry Entry { get; }

        public bool IsValid { get; set; } = true;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Validation Validation
        {
            get => (Validation)GetValue(ValidationProperty);
            set => SetValue(ValidationProperty, value);
        }

        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public ReturnType ReturnType
        {
            get => (ReturnType)GetValue(ReturnTypeProperty);
            set => SetValue(ReturnTypeProperty, value);
        }

        public ICommand ReturnCommand
        {
            get => (ICommand)GetValue(ReturnCommandProperty);
            set => SetValue(ReturnCommandProperty, value);
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set => SetValue(IsPasswordProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color AccentColor
        {
            get => (Color)GetValue(AccentColorProperty);
            set => SetValue(AccentColorProperty, value);
        }

        public Color UnfocusedColor
        {
            get => (Color)GetValue(UnfocusedColorProperty);
            set => SetValue(UnfocusedColorProperty, value);
        }

        public new void Focus() => Entry.Focus();

        public void FocusedCommand(Action action) => _focusedActions.Add(action);

        public void UnfocusedCommand(Action action) => _unfocusedActions.Add(action);

        public void ClearFocusedCommands()
        {
            _focusedActions.Clear();
            _unfocusedActions.Clear();
        }

        void OnFocusChanged(List<Action> actions)
        {
            UpdateLabel();
            actions.ForEach(a => a());
        }

        void UpdateLabel()
        {
            _placeholderLabel.IsVisible = !string.IsNullOrEmpty(Text);
            _placeholderLabel.TextColor = Entry.IsFocused ? AccentColor : UnfocusedColor;
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default, BindingMode mode = BindingMode.OneWay, Action<MaterialEntry> changed = null)
            => ControlExtensions.Property(name, defaultValue, mode, changed);
    }

    public class MaterialDatePicker : ContentView
    {
        public static readonly BindableProperty TextProperty = Create<string>(nameof(Text), null, BindingMode.TwoWay, p => p.ShowText());
        public static readonly BindableProperty PlaceholderProperty = Create<string>(nameof(Placeholder));
        public static readonly BindableProperty CustomDateFormatProperty = Create(nameof(CustomDateFormat), "d", BindingMode.OneWay, p => p.Sync(() => p._picker.Format = p.CustomDateFormat));
        public static readonly BindableProperty MinimumDateProperty = Create(nameof(MinimumDate), new DateTime(1900, 1, 1), BindingMode.OneWay, p => p.Sync(() => p._picker.MinimumDate = p.MinimumDate));
        public static readonly BindableProperty MaximumDateProperty = Create(nameof(MaximumDate), new DateTime(2100, 12, 31), BindingMode.OneWay, p => p.Sync(() => p._picker.MaximumDate = p.MaximumDate));
        public static readonly BindableProperty AccentColorProperty = Create(nameof(AccentColor), Color.Default);
        public static readonly BindableProperty ValidationProperty = Create<Validation>(nameof(Validation), null, BindingMode.OneWay, p => p._validationLabel.ShowValidation(p.Validation));

        readonly DatePicker _picker = new DatePicker();
        readonly Label _validationLabel = new Label { IsVisible = false };
        bool _syncing;

        public MaterialDatePicker()
        {
            var label = new Label();
            label.Bind(Label.TextProperty, this, nameof(Placeholder));
            _picker.DateSelected += (s, e) =>
            {
                if (!_syncing)
                {
                    Text = e.NewDate.ToString(CustomDateFormat, CultureInfo.CurrentCulture);
                }
            };
            Content = new StackLayout { Spacing = 0, Children = { label, _picker, _validationLabel } };
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public string CustomDateFormat
        {
            get => (string)GetValue(CustomDateFormatProperty);
            set => SetValue(CustomDateFormatProperty, value);
        }

        public DateTime MinimumDate
        {
            get => (DateTime)GetValue(MinimumDateProperty);
            set => SetValue(MinimumDateProperty, value);
        }

        public DateTime MaximumDate
        {
            get => (DateTime)GetValue(MaximumDateProperty);
            set => SetValue(MaximumDateProperty, value);
        }

        public Color AccentColor
        {
            get => (Color)GetValue(AccentColorProperty);
            set => SetValue(AccentColorProperty, value);
        }

        public Validation Validation
        {
            get => (Validation)GetValue(ValidationProperty);
            set => SetValue(ValidationProperty, value);
        }

        void ShowText()
        {
            if (DateTime.TryParseExact(Text, CustomDateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                || DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                Sync(() => _picker.Date = date.Date);
            }
        }

        void Sync(Action change)
        {
            _syncing = true;
            change();
            _syncing = false;
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default, BindingMode mode = BindingMode.OneWay, Action<MaterialDatePicker> changed = null)
            => ControlExtensions.Property(name, defaultValue, mode, changed);
    }
}
