/*
 * A list cell that runs a bindable Command when tapped. OnTapped first does the base tap handling,
 * then executes Command with a null parameter; nothing runs when Command is unset.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
  public class CommandViewCell : ViewCell
    {
        public static BindableProperty CommandProperty = BindableProperty.Create(
            "Command",
            typeof(Command),
            typeof(CommandViewCell),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public Command Command
        {
            get { return (Command)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnTapped()
        {
            base.OnTapped();

            Command?.Execute(null);
        }
    }
}
