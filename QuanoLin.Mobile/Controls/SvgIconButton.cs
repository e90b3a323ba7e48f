/*
 * SVG image that runs its bindable Command when tapped.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class SvgIconButton : SvgImage
    {
        public SvgIconButton()
        {
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // A null command does nothing. The command is checked and run with a null
                    // parameter, so CanExecute returning false blocks the tap.
                    if (Command != null && Command.CanExecute(null))
                    {
                        Command.Execute(null);
                    }
                })
            });
        }

        public static BindableProperty CommandProperty = BindableProperty.Create(
            "Command",
            typeof(ICommand),
            typeof(SvgIconButton),
            default(ICommand));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
    }
}
