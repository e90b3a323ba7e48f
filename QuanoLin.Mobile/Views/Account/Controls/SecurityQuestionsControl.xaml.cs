/*
 * Forwards a bindable DoneCommand to the XAML-defined securityQuestionAnswer element, so that
 * element's return action runs whatever command the parent binds.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using SymeFen.Mobile.Controls;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SecurityQuestionsControl : ContentView
    {
        /// <summary>
        /// On each change, the callback casts the sender and assigns the new command to
        /// securityQuestionAnswer.ReturnCommand. That element is created by InitializeComponent.
        /// </summary>
        public static BindableProperty DoneCommandProperty = BindableProperty.Create("DoneCommand", typeof(Command), typeof(SecurityQuestionsControl), null, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate((s, o, n) => ((SecurityQuestionsControl)s).securityQuestionAnswer.ReturnCommand = (Command)n));

        public Command DoneCommand
        {
            get => (Command)GetValue(DoneCommandProperty);
            set => SetValue(DoneCommandProperty, value);
        }

        public SecurityQuestionsControl()
        {
            InitializeComponent();
        }
    }
}
