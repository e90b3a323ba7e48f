// Stand-in for XamEffects (Commands.Tap/TapParameter, TouchEffect.Color, EffectsConfig.ChildrenInputTransparent): written from
// the app's callers; attached bindable properties that hold their values; the host's tap (XamEffects.StandIn.Touch.Tap) runs the command.
using System.Windows.Input;
using Xamarin.Forms;

namespace XamEffects
{
    public static class Commands
    {
        public static readonly BindableProperty TapProperty = BindableProperty.CreateAttached("Tap", typeof(ICommand), typeof(Commands), null);

        public static readonly BindableProperty TapParameterProperty = BindableProperty.CreateAttached("TapParameter", typeof(object), typeof(Commands), null);

        public static ICommand GetTap(BindableObject view) => (ICommand)view.GetValue(TapProperty);

        public static void SetTap(BindableObject view, ICommand value) => view.SetValue(TapProperty, value);

        public static object GetTapParameter(BindableObject view) => view.GetValue(TapParameterProperty);

        public static void SetTapParameter(BindableObject view, object value) => view.SetValue(TapParameterProperty, value);
    }

    public static class TouchEffect
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.CreateAttached("Color", typeof(Color), typeof(TouchEffect), Color.Default);

        public static Color GetColor(BindableObject view) => (Color)view.GetValue(ColorProperty);

        public static void SetColor(BindableObject view, Color value) => view.SetValue(ColorProperty, value);
    }

    public static class EffectsConfig
    {
        // True: taps on the element's children go to the element itself (the host's tap looks for the nearest element with a Tap command).
        public static readonly BindableProperty ChildrenInputTransparentProperty = BindableProperty.CreateAttached("ChildrenInputTransparent", typeof(bool), typeof(EffectsConfig), false);

        public static bool GetChildrenInputTransparent(BindableObject view) => (bool)view.GetValue(ChildrenInputTransparentProperty);

        public static void SetChildrenInputTransparent(BindableObject view, bool value) => view.SetValue(ChildrenInputTransparentProperty, value);
    }
}

namespace XamEffects.StandIn
{
    public static class Touch
    {
        // The user taps the element: runs its Tap command with its TapParameter; false when it has none or it cannot run.
        public static bool Tap(BindableObject view)
        {
            var command = Commands.GetTap(view);
            var parameter = Commands.GetTapParameter(view);
            if (command == null || !command.CanExecute(parameter))
            {
                return false;
            }
            command.Execute(parameter);
            return true;
        }
    }
}
