// Stand-in for Xamarin.Forms (Page, ContentPage, TemplatedPage, NavigationPage, MultiPage, TabbedPage, INavigation,
// Application): written from the app's callers; no rendering. Appearing/Disappearing follow what becomes visible: the top
// modal page or the main page, through NavigationPage.CurrentPage and TabbedPage.CurrentPage.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Imitates the Xamarin.Forms page classes without drawing anything. NavigationImpl sends stack
    /// calls to the nearest NavigationPage above the element and modal calls to
    /// Application.Current. On each page change, the page leaving view gets SendDisappearing before
    /// the page taking its place gets SendAppearing, but only once the application has started or
    /// the container has itself appeared. Appearing passes down through VisibleChild, and
    /// Disappearing reaches that child before its parent. Every navigation task is already complete
    /// when it is returned, whereas in Xamarin.Forms it finishes after the platform's transition.
    /// </summary>
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        IReadOnlyList<Page> NavigationStack { get; }
        void InsertPageBefore(Page page, Page before);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    // The navigation of an element: the stack of the nearest NavigationPage above it (or itself), the application's modal stack.
    sealed class NavigationImpl : INavigation
    {
        readonly Element _owner;

        public NavigationImpl(Element owner)
        {
            _owner = owner;
        }

        NavigationPage Nav(string operation)
        {
            for (var e = _owner; e != null; e = e.Parent)
            {
                if (e is NavigationPage page)
                {
                    return page;
                }
            }
            if (operation == null)
            {
                return null;
            }
            throw new InvalidOperationException($"{operation} is not supported globally on {Device.RuntimePlatform}, please use a NavigationPage.");
        }

        static Application App => Application.Current ?? throw new InvalidOperationException("No Application");

        public IReadOnlyList<Page> ModalStack => Application.Current?.Modals.ToList() ?? new List<Page>();
        public IReadOnlyList<Page> NavigationStack => Nav(null)?.Stack.ToList() ?? new List<Page>();
        public void InsertPageBefore(Page page, Page before) => Nav("InsertPageBefore").InsertPageBefore(page, before);
        public Task<Page> PopAsync() => Nav("PopAsync").PopAsync();
        public Task<Page> PopAsync(bool animated) => Nav("PopAsync").PopAsync(animated);
        public Task<Page> PopModalAsync() => App.PopModal();
        /// <summary>
        /// The animated flag is ignored here and in the animated PushModalAsync overload, and the
        /// change happens at once; in Xamarin.Forms the flag chooses whether the platform animates
        /// the transition.
        /// </summary>
        public Task<Page> PopModalAsync(bool animated) => App.PopModal();
        public Task PopToRootAsync() => Nav("PopToRootAsync").PopToRootAsync();
        public Task PopToRootAsync(bool animated) => Nav("PopToRootAsync").PopToRootAsync(animated);
        public Task PushAsync(Page page) => Nav("PushAsync").PushAsync(page);
        public Task PushAsync(Page page, bool animated) => Nav("PushAsync").PushAsync(page, animated);
        public Task PushModalAsync(Page page) => App.PushModal(page);
        public Task PushModalAsync(Page page, bool animated) => App.PushModal(page);
        public void RemovePage(Page page) => Nav("RemovePage").RemovePage(page);
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page ?? throw new ArgumentNullException(nameof(page));
        }

        public Page Page { get; }
    }

    public interface IPageController
    {
        Rectangle ContainerArea { get; set; }
        bool IgnoresContainerArea { get; set; }
        ObservableCollection<Element> InternalChildren { get; }
        void SendAppearing();
        void SendDisappearing();
    }

    public class Page : VisualElement, IPageController, IElementConfiguration<Page>
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(FileImageSource), typeof(Page), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        /// <summary>
        /// IsBusy is only stored in this stub; in Xamarin.Forms, changing it on an appeared page
        /// also sends a busy message that shows the platform's activity indicator.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        readonly ObservableCollection<ToolbarItem> _toolbarItems;
        PlatformConfigurationRegistry<Page> _platformConfiguration;
        bool _hasAppeared;

        public Page()
        {
            _toolbarItems = new ElementCollection<ToolbarItem>(t => AddInheritor(t), t => RemoveInheritor(t));
        }

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public FileImageSource Icon { get => (FileImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public IList<ToolbarItem> ToolbarItems => _toolbarItems;

        // True between Appearing and Disappearing.
        internal bool IsAppeared => _hasAppeared;

        Rectangle IPageController.ContainerArea { get; set; }
        bool IPageController.IgnoresContainerArea { get; set; }
        /// <summary>
        /// A fresh copy of the logical children is returned on each call, so adding to it or
        /// removing from it changes nothing, unlike Xamarin.Forms, where this is the page's live
        /// child list.
        /// </summary>
        ObservableCollection<Element> IPageController.InternalChildren => new ObservableCollection<Element>(Logical);

        // The page shown inside this one (NavigationPage/TabbedPage), which appears and disappears with it.
        internal virtual Page VisibleChild => null;

        public IPlatformElementConfiguration<T, Page> On<T>() where T : IConfigPlatform
        {
            return (_platformConfiguration ?? (_platformConfiguration = new PlatformConfigurationRegistry<Page>(this))).On<T>();
        }

        public void SendAppearing()
        {
            if (_hasAppeared)
            {
                return;
            }
            _hasAppeared = true;
            // Unlike Xamarin.Forms, where renderers size the page, the stub gives the page and its
            // subtree sizes here, before OnAppearing runs.
            StandIn.Platform.LayOut(this);
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            VisibleChild?.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!_hasAppeared)
            {
                return;
            }
            VisibleChild?.SendDisappearing();
            _hasAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        public bool SendBackButtonPressed() => OnBackButtonPressed();

        // Default: a page at the root of the modal stack is popped; otherwise not handled (the app would close).
        protected virtual bool OnBackButtonPressed()
        {
            var app = Parent as Application;
            if (app == null || this == app.MainPage || !app.Modals.Contains(this))
            {
                return false;
            }
            app.PopModal();
            return true;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            // No dialog is shown: the alert waits in StandIn.Platform.Alerts until the host
            // answers or dismisses it, whereas Xamarin.Forms hands it to the platform to display.
            return StandIn.Platform.ShowAlert(title, message, false, cancel, null, null);
        }

        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            if (cancel == null)
            {
                throw new ArgumentNullException(nameof(cancel));
            }
            return await StandIn.Platform.ShowAlert(title, message, false, cancel, accept, null) == accept && accept != null;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return StandIn.Platform.ShowAlert(title, null, true, cancel, destruction, buttons);
        }

        /// <summary>
        /// Only the base runs here; in Xamarin.Forms, Page also lays its children out for the new
        /// size at this point.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }

        internal void SetTitleView(View oldView, View newView)
        {
            RemoveInheritor(oldView);
            AddInheritor(newView);
        }
    }

    public class TemplatedPage : Page
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedPage), null,
            propertyChanged: (b, o, n) => ((TemplatedPage)b).OnControlTemplateChanged());

        public ControlTemplate ControlTemplate { get => (ControlTemplate)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }

        internal virtual View TemplatedContent => null;

        void OnControlTemplateChanged()
        {
            Templating.TemplateChanged(this, ControlTemplate, TemplatedContent);
            OnApplyTemplate();
        }

        protected virtual void OnApplyTemplate()
        {
        }

        protected object GetTemplateChild(string name) => Templating.GetTemplateChild(this, name);
    }

    [ContentProperty("Content")]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => Templating.ContentChanged((ContentPage)b, ((ContentPage)b).ControlTemplate, (View)o, (View)n));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        internal override View TemplatedContent => Content;
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(Page), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(Page), null);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null,
            propertyChanged: (b, o, n) => (b as Page)?.SetTitleView((View)o, (View)n));
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);
        static readonly BindablePropertyKey CurrentPagePropertyKey = BindableProperty.CreateReadOnly(nameof(CurrentPage), typeof(Page), typeof(NavigationPage), null);
        public static readonly BindableProperty CurrentPageProperty = CurrentPagePropertyKey.BindableProperty;
        static readonly BindablePropertyKey RootPagePropertyKey = BindableProperty.CreateReadOnly(nameof(RootPage), typeof(Page), typeof(NavigationPage), null);
        public static readonly BindableProperty RootPageProperty = RootPagePropertyKey.BindableProperty;

        readonly List<Page> _stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            PushPage(root, false);
        }

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;
        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Page CurrentPage => (Page)GetValue(CurrentPageProperty);
        public Page RootPage => (Page)GetValue(RootPageProperty);
        internal IReadOnlyList<Page> Stack => _stack;
        internal override Page VisibleChild => CurrentPage;

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);
        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);
        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static string GetBackButtonTitle(BindableObject page) => (string)page.GetValue(BackButtonTitleProperty);
        public static void SetBackButtonTitle(BindableObject page, string value) => page.SetValue(BackButtonTitleProperty, value);
        public static View GetTitleView(BindableObject bindable) => (View)bindable.GetValue(TitleViewProperty);
        public static void SetTitleView(BindableObject bindable, View value) => bindable.SetValue(TitleViewProperty, value);

        void PushPage(Page page, bool visible)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            if (_stack.Contains(page))
            {
                throw new InvalidOperationException("Page must not already be in the navigation stack");
            }
            var previous = CurrentPage;
            _stack.Add(page);
            AddLogical(page);
            SetValue(CurrentPagePropertyKey, page);
            SetValue(RootPagePropertyKey, _stack[0]);
            if (visible)
            {
                previous?.SendDisappearing();
                page.SendAppearing();
            }
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            PushPage(page, IsAppeared);
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            if (_stack.Count <= 1)
            {
                return Task.FromResult<Page>(null);
            }
            var page = _stack[_stack.Count - 1];
            _stack.RemoveAt(_stack.Count - 1);
            SetValue(CurrentPagePropertyKey, _stack[_stack.Count - 1]);
            if (IsAppeared)
            {
                page.SendDisappearing();
                CurrentPage.SendAppearing();
            }
            RemoveLogical(page);
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated)
        {
            if (_stack.Count <= 1)
            {
                return Task.CompletedTask;
            }
            var top = CurrentPage;
            var removed = _stack.Skip(1).ToList();
            _stack.RemoveRange(1, _stack.Count - 1);
            SetValue(CurrentPagePropertyKey, _stack[0]);
            if (IsAppeared)
            {
                top.SendDisappearing();
                _stack[0].SendAppearing();
            }
            foreach (var page in removed)
            {
                RemoveLogical(page);
            }
            PoppedToRoot?.Invoke(this, new NavigationEventArgs(_stack[0]));
            return Task.CompletedTask;
        }

        internal void InsertPageBefore(Page page, Page before)
        {
            int index = _stack.IndexOf(before);
            if (index < 0)
            {
                throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            }
            if (_stack.Contains(page))
            {
                throw new ArgumentException("Cannot insert page which is already in the navigation stack");
            }
            _stack.Insert(index, page);
            AddLogical(page, index);
            SetValue(RootPagePropertyKey, _stack[0]);
        }

        internal void RemovePage(Page page)
        {
            if (page == CurrentPage && page == RootPage)
            {
                throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            }
            if (page == CurrentPage)
            {
                PopAsync();
                return;
            }
            if (!_stack.Remove(page))
            {
                throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            }
            RemoveLogical(page);
            SetValue(RootPagePropertyKey, _stack[0]);
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage?.SendBackButtonPressed() == true)
            {
                return true;
            }
            if (_stack.Count > 1)
            {
                PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    [ContentProperty("Children")]
    public abstract class MultiPage<T> : Page where T : Page
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(MultiPage<>), null, BindingMode.TwoWay);

        readonly ElementCollection<T> _children;
        T _current;

        protected MultiPage()
        {
            _children = new ElementCollection<T>(OnPageAdded, OnPageRemoved);
        }

        public event EventHandler CurrentPageChanged;

        public IList<T> Children => _children;
        /// <summary>
        /// In this stub SelectedItem only mirrors CurrentPage, and setting it does not select a
        /// page; in Xamarin.Forms, setting it changes CurrentPage.
        /// </summary>
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        internal override Page VisibleChild => _current;

        public T CurrentPage
        {
            get => _current;
            set
            {
                if (_current == value)
                {
                    return;
                }
                var previous = _current;
                OnPropertyChanging();
                _current = value;
                if (IsAppeared)
                {
                    previous?.SendDisappearing();
                    value?.SendAppearing();
                }
                OnPropertyChanged();
                SelectedItem = value;
                OnCurrentPageChanged();
            }
        }

        void OnPageAdded(T page)
        {
            AddLogical(page, _children.IndexOf(page));
            if (_current == null)
            {
                CurrentPage = page;
            }
        }

        void OnPageRemoved(T page)
        {
            RemoveLogical(page);
            if (_current == page)
            {
                CurrentPage = _children.FirstOrDefault();
            }
        }

        protected virtual void OnCurrentPageChanged()
        {
            CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override bool OnBackButtonPressed()
        {
            return CurrentPage?.SendBackButtonPressed() == true || base.OnBackButtonPressed();
        }
    }

    public class TabbedPage : MultiPage<Page>, IElementConfiguration<TabbedPage>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create(nameof(UnselectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);

        PlatformConfigurationRegistry<TabbedPage> _platformConfiguration;

        public Color BarBackgroundColor { get => (Color)GetValue(BarBackgroundColorProperty); set => SetValue(BarBackgroundColorProperty, value); }
        public Color BarTextColor { get => (Color)GetValue(BarTextColorProperty); set => SetValue(BarTextColorProperty, value); }
        public Color SelectedTabColor { get => (Color)GetValue(SelectedTabColorProperty); set => SetValue(SelectedTabColorProperty, value); }
        public Color UnselectedTabColor { get => (Color)GetValue(UnselectedTabColorProperty); set => SetValue(UnselectedTabColorProperty, value); }

        public new IPlatformElementConfiguration<T, TabbedPage> On<T>() where T : IConfigPlatform
        {
            return (_platformConfiguration ?? (_platformConfiguration = new PlatformConfigurationRegistry<TabbedPage>(this))).On<T>();
        }
    }

    public class Application : Element, IResourcesProvider
    {
        static Application s_current;
        readonly List<Page> _modals = new List<Page>();
        ResourceDictionary _resources;
        Page _mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application Current
        {
            get => s_current;
            set => s_current = value;
        }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public bool IsResourcesCreated => _resources != null;
        internal bool IsStarted { get; private set; }
        internal IReadOnlyList<Page> Modals => _modals;

        public ResourceDictionary Resources
        {
            get => _resources ?? (_resources = new ResourceDictionary());
            set
            {
                _resources = value;
                OnTreeChanged();
            }
        }

        public Page MainPage
        {
            get => _mainPage;
            set
            {
                // A null MainPage is accepted here, while Xamarin.Forms throws
                // ArgumentNullException for it.
                if (_mainPage == value)
                {
                    return;
                }
                OnPropertyChanging();
                var old = _mainPage;
                _mainPage = value;
                if (IsStarted && _modals.Count == 0)
                {
                    old?.SendDisappearing();
                }
                RemoveLogical(old);
                AddLogical(value, 0);
                if (IsStarted && _modals.Count == 0)
                {
                    value?.SendAppearing();
                }
                OnPropertyChanged();
            }
        }

        // The page on top: the last modal page or the main page.
        internal Page TopPage => _modals.Count > 0 ? _modals[_modals.Count - 1] : _mainPage;

        /// <summary>
        /// Nothing is written, so Properties does not survive a new Application, unlike
        /// Xamarin.Forms, which persists the dictionary.
        /// </summary>
        public Task SavePropertiesAsync() => Task.CompletedTask;

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        internal void SendStart()
        {
            IsStarted = true;
            OnStart();
            TopPage?.SendAppearing();
        }

        internal void SendSleep()
        {
            OnSleep();
        }

        internal void SendResume()
        {
            OnResume();
        }

        /// <summary>
        /// Xamarin.Forms raises ModalPushing and ModalPushed around this, and ModalPopping and
        /// ModalPopped around a pop; this stub raises neither pair.
        /// </summary>
        internal Task PushModal(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            var under = TopPage;
            _modals.Add(page);
            AddLogical(page);
            if (IsStarted)
            {
                under?.SendDisappearing();
                page.SendAppearing();
            }
            return Task.CompletedTask;
        }

        internal Task<Page> PopModal()
        {
            if (_modals.Count == 0)
            {
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            }
            var page = _modals[_modals.Count - 1];
            _modals.RemoveAt(_modals.Count - 1);
            if (IsStarted)
            {
                page.SendDisappearing();
                TopPage?.SendAppearing();
            }
            RemoveLogical(page);
            return Task.FromResult(page);
        }
    }
}
