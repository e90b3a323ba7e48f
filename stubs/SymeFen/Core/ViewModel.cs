// Stand-in for SymeFen.Mobile.Core (ViewModel<T>, its telemetry): written from the app's callers; telemetry records nothing.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SymeFen.Mobile.Core
{
    public class ViewModel<T> : ObservableObject where T : ViewResources
    {
        bool _isBusy;
        string _loadingMessage;
        string _title;
        bool _showNavigationBackButton = true;
        bool _showNavigationBar = true;
        bool _canLoadMore = true; // the HCSA lists only ever turn load-more off

        public ViewModel()
        {
            StringResources = (T)Activator.CreateInstance(typeof(T));
            StringResources.LoadResources();
            _title = StringResources.Title;
        }

        public T StringResources { get; }

        public Telemetry Telemetry { get; } = new Telemetry();

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (SetProperty(ref _isBusy, value))
                {
                    OnPropertyChanged(nameof(IsNotBusy));
                }
            }
        }

        public bool IsNotBusy => !IsBusy;

        public string LoadingMessage
        {
            get => _loadingMessage;
            set => SetProperty(ref _loadingMessage, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool ShowNavigationBackButton
        {
            get => _showNavigationBackButton;
            set => SetProperty(ref _showNavigationBackButton, value);
        }

        public bool ShowNavigationBar
        {
            get => _showNavigationBar;
            set => SetProperty(ref _showNavigationBar, value);
        }

        public bool CanLoadMore
        {
            get => _canLoadMore;
            set => SetProperty(ref _canLoadMore, value);
        }

        public INavigation Navigation
        {
            get
            {
                // The top modal NavigationPage's stack, else the main page's: a plain modal page (a loading page) has none.
                var main = Application.Current.MainPage;
                return (main.Navigation.ModalStack.LastOrDefault(p => p is NavigationPage) ?? main).Navigation;
            }
        }

        public Task DisplayAlert(string title, string message)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, StringResources.GetCommonField("okButton", "OK"));
        }

        public Task<bool> DisplayYesNo(string title, string message, string yes = null, string no = null)
        {
            return Application.Current.MainPage.DisplayAlert(title, message,
                yes ?? StringResources.GetCommonField("yesButton", "Yes"), no ?? StringResources.GetCommonField("noButton", "No"));
        }

        public Task<string> DisplayActionSheet(string title, string cancel, params string[] buttons)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, cancel, null, buttons);
        }

        public void TrackUserInteractionEvent([CallerMemberName] string name = null)
        {
            Telemetry.TrackUserInteractionEvent(name);
        }
    }

    public class Telemetry
    {
        public void TrackScreenView(string screenName)
        {
        }

        public void TrackUserInteractionEvent(string name)
        {
        }
    }
}
