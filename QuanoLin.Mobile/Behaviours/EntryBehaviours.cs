/*
 * Two Xamarin.Forms behaviours reformat a MaterialEntry's inner Entry on every text change. Each
 * subscribes to Entry.TextChanged when attached, drops the subscription when detached, and keeps
 * the attached control in _instance. CurrencyBehavior keeps the digits and one decimal separator,
 * then passes them to the ToCurrency extension. MaskedBehavior fits the text to a pattern of '#',
 * 'x', 'X' and literal characters. Both write the new text with the handler unsubscribed and
 * resubscribe it after a short delay on the main thread, so their own write does not run the
 * formatting again.
 */
using Xamarin.Forms;
using SymeFen.Mobile.Controls;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace QuanoLin.Mobile.Behaviours
{
    public class CurrencyBehavior : Behavior<MaterialEntry>
    {
        /// <summary>
        /// The control this behaviour is attached to, used to reach its Entry when rewriting the
        /// text; null after detaching.
        /// </summary>
        MaterialEntry _instance = null;

        protected override void OnAttachedTo(MaterialEntry entry)
        {
            entry.Entry.TextChanged += OnEntryTextChanged;
            _instance = entry;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(MaterialEntry entry)
        {
            entry.Entry.TextChanged -= OnEntryTextChanged;
            _instance = null;
            base.OnDetachingFrom(entry);
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            Entry entry = sender as Entry;

            // Formatting works from the text after RemoveCurrency; when that result is blank,
            // formatting is skipped and the comparison below writes the blank result back.
            string val = entry.Text.RemoveCurrency();

            if (!string.IsNullOrWhiteSpace(val))
            {
                // Outside English locales a trailing space is trimmed and the character before it
                // is dropped too, so "123 " becomes "12".
                if (val.EndsWith(" ") && !val.IsEnglishLocale())
                {
                    val = val.Trim();
                    val = val.Substring(0, val.Length - 1);
                }

                int decimalPlace;

                string tempString = "";

                // The separator is '.' when IsEnglishLocale reports true and ',' otherwise; only
                // this character is kept as a separator.
                char currentDecimalSeperator = tempString.IsEnglishLocale() ? '.' : ',';

                bool containsDecimalseperate = false;

                // Keeps the digits and only the first separator, dropping everything else,
                // including later separators: with ',' the input "1,2,3a" becomes "1,23".
                for (int i = 0; i < val.Length; i++)
                {

                    if (char.IsDigit(val[i]))
                    {
                        tempString += val[i];
                    }
                    else if (val[i] == currentDecimalSeperator)
                    {
                        if (containsDecimalseperate == false)
                        {
                            tempString += currentDecimalSeperator;
                            containsDecimalseperate = true;
                        }
                    }

                }

                // The number of decimals is 0 when there is no separator; otherwise it depends on
                // how much of val follows the first separator.
                decimalPlace = 2;
                if (!containsDecimalseperate)
                {
                    decimalPlace = 0;
                }
                else
                {
                    int valDecimalSeperatorIndex = val.IndexOf(currentDecimalSeperator);
                    if (valDecimalSeperatorIndex > -1)
                    {
                        // The count includes the separator and everything after it in val. "12,5"
                        // gives 4-2=2, so one decimal; "12," gives 1, so none; a count of 3 or
                        // more keeps two.
                        int decimalPointsCount = val.Length - valDecimalSeperatorIndex;
                        if (decimalPointsCount == 1)
                        {
                            decimalPlace = 0;
                        }
                        else if (decimalPointsCount == 2)
                        {
                            decimalPlace = 1;
                        }
                    }
                }

                val = tempString.ToCurrency(decimalPlace);

                // If the user typed a separator but ToCurrency's result has none, it is added
                // back, before a trailing " $" if present, so a separator that was just typed
                // stays visible.
                if (containsDecimalseperate)
                {
                    if (val.IndexOf(currentDecimalSeperator) == -1)
                    {
                        if (val.EndsWith(" $"))
                        {
                            val = val.Insert(val.IndexOf(" $"), currentDecimalSeperator.ToString());
                        }
                        else
                        {
                            val = val + currentDecimalSeperator;
                        }
                    }
                }
            }

            // The handler is unhooked before Text is written so this write does not run formatting
            // again. It is hooked again after about 10 ms on the main thread.
            if (entry.Text != val)
            {
                _instance.Entry.TextChanged -= OnEntryTextChanged;
                int cursorPostion = _instance.Entry.CursorPosition;
                _instance.Entry.Text = val;
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(10);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _instance.Entry.TextChanged += OnEntryTextChanged;
                    });
                });

            }
        }
    }

    /// <summary>
    /// Fits the text to Mask. '#' takes a digit, 'x' or 'X' takes a letter ('X' upper-cases it),
    /// and every other mask character is a literal that is inserted automatically.
    /// </summary>
    public class MaskedBehavior : Behavior<MaterialEntry>
    {
        /// <summary>
        /// When true, text whose length differs from Mask's length marks the control invalid.
        /// </summary>
        public bool ShouldValidate { get; set; } = true;

        string _mask = "";

        /// <summary>
        /// Setting the mask rebuilds _positions, so the literal table always matches the current
        /// mask.
        /// </summary>
        public string Mask
        {
            get
            {
                return _mask;
            }
            set
            {
                _mask = value;
                SetPositions();
            }
        }

        /// <summary>
        /// Lets 'x' and 'X' positions accept digits as well as letters.
        /// </summary>
        public bool AllowLettersNumbersForXMask { get; set; }

        /// <summary>
        /// Lets 'x' and 'X' positions accept '-', checked before any letter rule.
        /// </summary>
        public bool AllowDashForXMask { get; set; }

        MaterialEntry _instance = null;

        /// <summary>
        /// Maps each mask index to its literal, for every mask character other than 'x', 'X' or
        /// '#'; null when Mask is empty. For example, "##-##" gives {2: '-'}.
        /// </summary>
        IDictionary<int, char> _positions;

        protected override void OnAttachedTo(MaterialEntry entry)
        {
            entry.Entry.TextChanged += OnEntryTextChanged;
            _instance = entry;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(MaterialEntry entry)
        {
            entry.Entry.TextChanged -= OnEntryTextChanged;
            _instance = null;
            base.OnDetachingFrom(entry);
        }

        void SetPositions()
        {
            if (string.IsNullOrEmpty(Mask))
            {
                _positions = null;
                return;
            }

            var items = new Dictionary<int, char>();
            for (var i = 0; i < Mask.Length; i++)
            {
                if (Mask[i] != 'x' && Mask[i] != 'X' && Mask[i] != '#')
                {
                    items.Add(i, Mask[i]);
                }
            }

            _positions = items;
        }

        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var currentEntry = sender as Entry;
            var val = currentEntry.Text;
            // With no text or no mask, the text is left alone and validation is skipped.
            if (string.IsNullOrWhiteSpace(val) || _positions == null)
            {
                return;
            }

            // Every literal is removed so text that is already formatted is not formatted twice; a
            // typed character equal to a literal is removed as well.
            foreach (var position in _positions)
            {
                val = val.Replace(position.Value.ToString(), "");
            }

            var newText = "";

            // Each literal is reinserted at its mask index, stopping at the first index past the
            // current text. With "##-##", "1234" becomes "12-34".
            for (var i = 0; i < _positions.Count; i++)
            {
                var item = _positions.ElementAt(i);
                if (item.Key >= val.Length)
                {
                    break;
                }

                val = val.Insert(item.Key, item.Value.ToString());
            }

            var newTextIndex = 0;
            // Walks the text against the mask one output slot at a time. A character that does not
            // fit the current slot is dropped and the slot stays the same: "12-a3" gives "12-3".
            for (var i = 0; i < val.Length; i++)
            {
                if (newText.Length == Mask.Length)
                {
                    break;
                }

                newTextIndex = newText.Length;

                // A literal slot takes the mask character and consumes the current text character,
                // which after the insertion above is usually that literal.
                if (_positions.Any(t => t.Value == Mask[newTextIndex]))
                {
                    newText += Mask[newTextIndex];
                }
                else if (Mask[newTextIndex] == '#' && char.IsDigit(val[i]))
                {
                    newText += val[i];
                }
                else if (Mask[newTextIndex] == 'x' || Mask[newTextIndex] == 'X')
                {
                    if (AllowDashForXMask && val[i] == '-')
                    {
                        newText += val[i];
                    }
                    else if (AllowLettersNumbersForXMask)
                    {
                        if (char.IsLetterOrDigit(val[i]))
                        {
                            if (Mask[newTextIndex] == 'X')
                            {
                                newText += val[i].ToString().ToUpper();
                            }
                            else
                            {
                                newText += val[i].ToString();
                            }
                        }
                    }
                    else if (Mask[newTextIndex] == 'X' && char.IsLetter(val[i]))
                    {
                        newText += val[i].ToString().ToUpper();
                    }
                    else if (Mask[newTextIndex] == 'x' && char.IsLetter(val[i]))
                    {
                        newText += val[i];
                    }

                }

            }
            val = newText;

            // Unhook, write, then hook again after about 100 ms on the main thread, so this write
            // does not run the handler again.
            if (currentEntry.Text != val)
            {
                currentEntry.TextChanged -= OnEntryTextChanged;
                currentEntry.Text = val;
                Task.Run(async () =>
                {
                    await Task.Delay(100);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        currentEntry.TextChanged += OnEntryTextChanged;
                    });
                });
            }

            if (_instance != null)
            {
                // This code only ever sets IsValid to false; nothing here sets it back to true.
                if (ShouldValidate)
                {
                    if (val.Length != Mask.Length)
                        _instance.IsValid = false;
                }
            }
        }
    }
}
