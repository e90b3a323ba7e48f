// Stand-in for Refractored.XamForms.PullToRefresh (PullToRefreshLayout): written from the app's callers;
// the host's pull (Refractored.XamForms.PullToRefresh.StandIn.Gestures.Pull) shows the spinner and runs RefreshCommand.
using System.Windows.Input;
using Xamarin.Forms;

namespace Refractored.XamForms.PullToRefresh
{
    public class PullToRefreshLayout : ContentView
    {
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(PullToRefreshLayout), true);

        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(PullToRefreshLayout), false, BindingMode.TwoWay);

        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(PullToRefreshLayout));

        public static readonly BindableProperty RefreshColorProperty = BindableProperty.Create(nameof(RefreshColor), typeof(Color), typeof(PullToRefreshLayout), Color.Default);

        public bool IsPullToRefreshEnabled
        {
            get => (bool)GetValue(IsPullToRefreshEnabledProperty);
            set => SetValue(IsPullToRefreshEnabledProperty, value);
        }

        public bool IsRefreshing
        {
            get => (bool)GetValue(IsRefreshingProperty);
            set => SetValue(IsRefreshingProperty, value);
        }

        public ICommand RefreshCommand
        {
            get => (ICommand)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }

        public Color RefreshColor
        {
            get => (Color)GetValue(RefreshColorProperty);
            set => SetValue(RefreshColorProperty, value);
        }
    }
}

namespace Refractored.XamForms.PullToRefresh.StandIn
{
    public static class Gestures
    {
        // The user pulls the content down: returns false when the layout does not refresh (disabled, already refreshing, no runnable command).
        public static bool Pull(PullToRefreshLayout layout)
        {
            var command = layout.RefreshCommand;
            if (!layout.IsPullToRefreshEnabled || layout.IsRefreshing || command == null || !command.CanExecute(null))
            {
                return false;
            }
            layout.IsRefreshing = true;
            // This stub runs the command with a null parameter. The library's layout has a
            // RefreshCommandParameter property and passes its value to CanExecute and Execute, but
            // this stub defines no such property.
            command.Execute(null);
            return true;
        }
    }
}
