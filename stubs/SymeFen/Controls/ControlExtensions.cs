// Stand-in helpers shared by the SymeFen.Mobile.Controls views: bindable property creation, bindings to the control, commands, validation text.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SymeFen.Mobile.Controls
{
    /// <summary>
    /// Run skips null or non-executable commands; ShowValidation shows the label only for a
    /// non-null invalid Validation, falling back to Color.Default.
    /// </summary>
    internal static class ControlExtensions
    {
        public static BindableProperty Property<TOwner, TValue>(string name, TValue defaultValue, BindingMode mode, Action<TOwner> changed) where TOwner : BindableObject
        {
            return BindableProperty.Create(name, typeof(TValue), typeof(TOwner), defaultValue, mode,
                propertyChanged: changed == null ? null : (BindableProperty.BindingPropertyChangedDelegate)((b, o, n) => changed((TOwner)b)));
        }

        public static void Bind(this BindableObject target, BindableProperty property, object source, string path, BindingMode mode = BindingMode.OneWay)
        {
            target.SetBinding(property, new Binding(path, mode, source: source));
        }

        public static void Run(this ICommand command, object parameter = null)
        {
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        public static void ShowValidation(this Label label, Validation validation)
        {
            label.IsVisible = validation != null && !validation.IsValid;
            label.Text = validation?.Message;
            label.TextColor = validation?.Color ?? Color.Default;
        }
    }
}
