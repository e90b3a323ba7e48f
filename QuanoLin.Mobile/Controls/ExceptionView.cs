/*
 * Content view exposing one bindable Context property that accepts any object; the control adds no
 * other behaviour.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class ExceptionView : ContentView
    {
        public static BindableProperty ContextProperty = BindableProperty.Create(nameof(Context), typeof(object), typeof(ExceptionView));

        public object Context
        {
            get => GetValue(ContextProperty);
            set => SetValue(ContextProperty, value);
        }
    }
}
