/*
 * A selectable, bindable tooth-surface option. Text is the displayed label and Value the fixed
 * code, which defaults to the label when only one argument is given. Changing Selected raises the
 * property notification and then invokes the OnSelectionChanged callback with this item.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class ToothSurfaceObservable : ObservableObject
    {
        bool _Selected = false;
        public bool Selected
        {
            get => _Selected;
            set
            {
                // The guard makes the callback fire only on real changes, so a callback that sets
                // Selected on other items does not recurse through an unchanged one.
                if (value != _Selected)
                {
                    SetProperty(ref _Selected, value);
                    OnSelectionChanged?.Invoke(this);
                }
            }
        }

        public Action<ToothSurfaceObservable> OnSelectionChanged { get; set; }

        public string Value { get; }

        string _Text = string.Empty;
        public string Text
        {
            get => _Text;
            set => SetProperty(ref _Text, value);
        }

        bool _Enabled = true;
        public bool Enabled
        {
            get => _Enabled;
            set => SetProperty(ref _Enabled, value);
        }

        public ToothSurfaceObservable(string toothCode) : this(toothCode, toothCode)
        {
        }

        public ToothSurfaceObservable(string toothCode, string value)
        {
            Text = toothCode;
            Value = value;
        }
    }
}
