/*
 * Shows one string chosen from a list as a tappable field. Tapping opens a full-screen list picker
 * in a modal page, and the chosen item is written back into the control. Text and SelectedIndex
 * are two-way bindable and kept in step: each one's property-changed handler updates the other and
 * raises SelectionChanged. SetText redraws the labels whenever the text, placeholder or color
 * properties change, swapping between the chosen value and the empty placeholder and fading the
 * caption label. A Validation value adds or removes an extra message label in the layout grid and
 * recolors the bottom border.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Media;
using SymeFen.Mobile.Core.Behaviors;
using SymeFen.Mobile.Core.Models;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;
using Thickness = Xamarin.Forms.Thickness;

namespace QuanoLin.Mobile.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListPicker : ContentView
	{
		/// <summary>
		/// Created once in the constructor and reused for every tap; its Items and Text are
		/// refreshed just before each time it is shown.
		/// </summary>
		FullScreenListPicker _picker;

		public ListPicker()
		{
			InitializeComponent();

			// The tap on the layout runs TappedCommand; reading the property here creates and
			// caches that command.
			XamEffects.Commands.SetTap(layout, TappedCommand);

			// Text and TextColor are read from the bindable properties as they stand at
			// construction; only Text is re-copied on later taps.
			_picker = new FullScreenListPicker
			{
				ItemSelectedCommand = new Command<int>( async value =>
				{
					// value is an index into Items, and ElementAt throws if it is out of range.
					// Setting Text first runs HandleTextOnPropertyChanged, which may already move
					// SelectedIndex and raise SelectionChanged. Example: Items {"A","B","C"},
					// SelectedIndex 0, user picks 2. Text becomes "C", the handler sets
					// SelectedIndex to 2 and raises the event, so the check below finds 2 == 2 and
					// skips.
					Text = Items.ElementAt(value);
					await Application.Current?.MainPage?.Navigation?.PopModalAsync();
					// Runs after the modal has been popped and before the selection updates below.
					PickerDismissedCommand?.Execute(null);
					// Covers picks the text handler misses, such as duplicate strings. With Items
					// {"A","B","A"}, Text "A" and index 0, picking 2 leaves Text unchanged, so
					// only this branch moves SelectedIndex to 2 and raises the event.
					if (value != SelectedIndex)
					{
						SelectedIndex = value;
						OnSelectionChanged(new SelectionChangedEventArgs { Value = SelectedIndex });
					}
				}),
				Text = PickerText,
				TextColor = PickerTextColor
			};
		}

		/// <summary>
		/// Carries the selected index, or -1 when the selection was cleared.
		/// </summary>
		public class SelectionChangedEventArgs : EventArgs
		{
			public int Value { get; set; }
		}

		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

		protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			SelectionChanged?.Invoke(this, e);
		}

		public Command PickerDismissedCommand { get; set; }

		Command _TappedCommand;
		/// <summary>
		/// Created lazily and cached, so the command given to SetTap is the same instance on every
		/// read.
		/// </summary>
		public Command TappedCommand => _TappedCommand ?? (_TappedCommand = new Command(async () =>
 			{
                // Copies the current Items and PickerText into the shared picker so changes made
                // since the last tap appear in the list.
                _picker.Items = Items;
                _picker.Text = PickerText;
				// A new modal page wraps the same picker on every tap. The background comes from
				// the "WindowColor" application resource, which must exist for the indexer and
				// cast to succeed.
				var Modal = new ContentPage()
				{
					BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["WindowColor"],
					Content = _picker
				};
                // Keeps the picker content inside the iOS safe area on that platform.
                Modal.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
				await Application.Current?.MainPage?.Navigation?.PushModalAsync(Modal);
			}));

		/// <summary>
		/// A change to this property only triggers a SetText refresh of the field's own labels.
		/// </summary>
		public static BindableProperty PickerTextColorProperty = BindableProperty.Create("PickerTextColor", 
		                                                                                 typeof(Color), 
		                                                                                 typeof(ListPicker), 
		                                                                                 Xamarin.Forms.Color.Black,
		                                                                                 BindingMode.OneWay,
		                                                                                 null,
		                                                                                 (b, o, n) => (b as ListPicker).SetText());
		public Color PickerTextColor
		{
			get => (Color)GetValue(PickerTextColorProperty);
			set => SetValue(PickerTextColorProperty, value);
		}

        public static BindableProperty PickerTextProperty = BindableProperty.Create("PickerText", 
                                                                                      typeof(string), 
                                                                                      typeof(ListPicker), 
                                                                                      null,
                                                                                      BindingMode.OneWay,
                                                                                      null,
                                                                                      (b, o, n) => (b as ListPicker).SetText());

		public string PickerText
		{
			get => (string)GetValue(PickerTextProperty);
			set => SetValue(PickerTextProperty, value);
		}

		/// <summary>
		/// Has no change handler, so replacing Items does not re-sync Text or SelectedIndex;
		/// syncing happens only when one of those two changes.
		/// </summary>
		public static BindableProperty ItemsProperty = BindableProperty.Create("Items",
																				 typeof(IEnumerable<string>),
																				 typeof(ListPicker),
																				 null,
																				 defaultBindingMode: BindingMode.OneWay);

		public IEnumerable<string> Items
		{
			get => (IEnumerable<string>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
		}

		/// <summary>
		/// Two-way, so a value chosen in the picker flows back to the bound source.
		/// </summary>
		public static BindableProperty TextProperty = BindableProperty.Create("Text",
																				typeof(string),
																				typeof(ListPicker),
																				null,
                                                                                BindingMode.TwoWay,
                                                                                propertyChanged: HandleTextOnPropertyChanged);

        /// <summary>
        /// Maps a new Text to its index. It acts only when the text changed, Items is non-null and
        /// Items contains it. Text that is not in Items, including null, leaves SelectedIndex as it
        /// was but still refreshes the labels. Example: Items {"Red","Green"}, SelectedIndex -1,
        /// Text set to "Green" gives index 1, so SelectedIndex becomes 1 and SelectionChanged is
        /// raised with Value 1.
        /// </summary>
        static void HandleTextOnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var listPicker = bindable as ListPicker;
			var currentValue = newValue as string;

			if (currentValue != oldValue as string && listPicker.Items != null && listPicker.Items.Contains(currentValue))
			{
				var selectedIndex = listPicker.SelectedIndex;
				// index is an int? from the null-conditional chain; a null would compare as
				// unequal to selectedIndex.
				var index = listPicker.Items?.ToList()?.IndexOf(currentValue);
				if (selectedIndex != index)
				{
					// IndexOf returns the first match, so with duplicate strings the lowest index
					// is chosen.
					var newIndex = listPicker.Items.ToList().IndexOf(currentValue);
					listPicker.SelectedIndex = newIndex;
					listPicker.OnSelectionChanged(new SelectionChangedEventArgs { Value = newIndex });
				}
			}
			// Runs in every case so the labels reflect the current Text even when the selection is
			// unchanged.
			listPicker.SetText();

		}

		/// <summary>
		/// The default of -1 means nothing is selected, and the index handler maps it to a null
		/// Text.
		/// </summary>
		public static BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex",
                                                                                        typeof(int),
                                                                                        typeof(ListPicker),
                                                                                        -1,
                                                                                        BindingMode.TwoWay,
		                                                                                propertyChanged: HandleSelectedIndexOnPropertyChanged);

		/// <summary>
		/// Maps a new SelectedIndex to its text. A negative index clears Text. A non-negative index
		/// is applied only once Items is set, and then only if the item differs from the current
		/// Text.
		/// </summary>
		static void HandleSelectedIndexOnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var listPicker = bindable as ListPicker;
			var currentIndex = (int)newValue;

			if (currentIndex != (int)oldValue)
			{
				listPicker.SelectedIndex = currentIndex;
				// ElementAt throws ArgumentOutOfRangeException when the index is not below the
				// number of items.
				var newText = currentIndex >= 0 ? listPicker.Items?.ElementAt(currentIndex) : null;
				// Example: Text "Green" and SelectedIndex set to -1 gives newText null. Text is
				// cleared, the field shows PlaceholderEmpty and the event carries -1. With Items
				// null and a non-negative index, nothing changes.
				if ((currentIndex < 0 || listPicker.Items != null) && listPicker.Text != newText)
				{
                    // Setting Text runs the text handler, which leaves SelectedIndex alone when
                    // the first match of newText is already the current index.
                    listPicker.Text = newText;
                    listPicker.SetText();
					listPicker.OnSelectionChanged(new SelectionChangedEventArgs { Value = currentIndex });
				}
			}

		}

		public int SelectedIndex
		{
			get => (int)GetValue(SelectedIndexProperty);
			set => SetValue(SelectedIndexProperty, value);
		}

		public string Text
		{
			get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
		}

		public static BindableProperty PlaceholderProperty = BindableProperty.Create("Placeholder",
                                                                                         typeof(string),
                                                                                         typeof(ListPicker),
                                                                                         null,
                                                                                         BindingMode.OneWay,
                                                                                         null,
                                                                                         (b, o, n) => (b as ListPicker).SetText());

        public string Placeholder
		{
			get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
		}

		public static BindableProperty PlaceholderEmptyProperty = BindableProperty.Create("PlaceholderEmpty",
																				   typeof(string),
																				   typeof(ListPicker),
																				   null,
                                                                                   BindingMode.OneWay,
																				   null,
                                                                                   (b, o, n) => (b as ListPicker).SetText());

		public string PlaceholderEmpty
		{
			get => (string)GetValue(PlaceholderEmptyProperty);
            set => SetValue(PlaceholderEmptyProperty, value);
		}

        public static BindableProperty PlaceholderTextColorProperty = BindableProperty.Create("PlaceholderTextColor",
                                                                                         typeof(Color),
                                                                                         typeof(ListPicker),
                                                                                         new Color(),
                                                                                         BindingMode.OneWay,
                                                                                         null,
                                                                                         (b, o, n) => (b as ListPicker).SetText());

        public Color PlaceholderTextColor
        {
            get => (Color)GetValue(PlaceholderTextColorProperty);
            set => SetValue(PlaceholderTextColorProperty, value);
        }

        public static BindableProperty TextColorProperty = BindableProperty.Create("TextColor",
                                                                                         typeof(Color),
                                                                                         typeof(ListPicker),
                                                                                         new Color(),
                                                                                         BindingMode.OneWay,
                                                                                         null,
                                                                                         (b, o, n) => (b as ListPicker).SetText());

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }


        public static BindableProperty PlaceholderEmptyTextColorProperty = BindableProperty.Create("PlaceholderEmptyTextColor",
                                                                                         typeof(Color),
                                                                                         typeof(ListPicker),
                                                                                         new Color(),
                                                                                         BindingMode.OneWay,
                                                                                         null,
                                                                                         (b, o, n) => (b as ListPicker).SetText());


        public Color PlaceholderEmptyTextColor
        {
            get => (Color)GetValue(PlaceholderEmptyTextColorProperty);
            set => SetValue(PlaceholderEmptyTextColorProperty, value);
        }

        /// <summary>
        /// async void, so callers do not wait and successive calls can overlap their animations.
        /// Non-empty Text shows the value in SelectedText and fades the caption in over 150 ms.
        /// Empty or null Text shows PlaceholderEmpty and fades the caption out.
        /// </summary>
        async void SetText() 
		{ 
			if (!string.IsNullOrEmpty(Text)) 
            {
                SelectedText.Text = Text;
                SelectedText.TextColor = TextColor;
                await LabelText.FadeTo(1, 150, Easing.SinIn);
                // Assigned only after the fade-in finishes, because it follows the await.
                LabelText.Text = Placeholder;
                LabelText.TextColor = PlaceholderTextColor;
			} else {
                SelectedText.Text = PlaceholderEmpty;
                SelectedText.TextColor = PlaceholderEmptyTextColor;
				await LabelText.FadeTo(0, 150, Easing.SinIn);
			}
		}
                                                                                                                
        /// <summary>
        /// Null while no validation message is shown; it is created on demand and dropped on
        /// removal.
        /// </summary>
        Label _validationLabel;

        static void HandleValidationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var listPicker = bindable as ListPicker;
            var validation = (Validation) newValue;
            // Null is tested first so IsValid is read only on a non-null Validation; a null or
            // valid value hides the message.
            if (newValue == null || validation.IsValid)
            {
                listPicker.RemoveValidationLabel();
            }
            else
            {
                listPicker.AddValidationLabel();
            }
        }

        public static BindableProperty ValidationProperty = BindableProperty.Create("Validation",
                                                                              typeof(Validation),
                                                                              typeof(ListPicker),
                                                                              default(Validation),
                                                                              BindingMode.OneWay,
                                                                              propertyChanged: HandleValidationPropertyChanged);
        public Validation Validation
        {
            get => (Validation)GetValue(ValidationProperty);
            set => SetValue(ValidationProperty, value);
        }

        /// <summary>
        /// The first call creates the label in grid row 2 with the message and color. Later calls,
        /// while the label exists, update its text and recolor bottomBorder instead of adding a
        /// second label.
        /// </summary>
        void AddValidationLabel()
        {
            if (_validationLabel == null)
            {
                _validationLabel = new Label
                {
                    Text = Validation.Message,
                    TextColor = Validation.Color,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
                };
                Grid.SetRow(_validationLabel, 2);
                layout.Children.Add(_validationLabel);
            }
            else
            {
                _validationLabel.Text = Validation.Message;
                bottomBorder.Color = Validation.Color;
            }
        }

        /// <summary>
        /// Does nothing when no label is shown; otherwise it removes the label and resets the
        /// border to the "DarkTextColor" application resource.
        /// </summary>
        void RemoveValidationLabel()
        {
            if (_validationLabel != null)
            {
                layout.Children.Remove(_validationLabel);
                _validationLabel = null;
				bottomBorder.Color = (Color) Xamarin.Forms.Application.Current.Resources["DarkTextColor"];
            }
        }
    }
}
