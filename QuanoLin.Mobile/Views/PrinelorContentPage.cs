/*
 * Generic base page that ties a ContentPage to a view model of type TViewModel. InitializeInternal
 * sets the background from application resources, creates the view model if no binding context
 * exists, applies navigation-bar settings taken from it, binds the title and records a screen
 * view. Subclasses must call InitializeInternal before the page appears. ViewModel casts the
 * binding context, and OnAppearing/OnDisappearing read the ListenPropertyChanged flag it sets to
 * attach and detach OnViewModelPropertyChanged only while the page is visible.
 */
using System;
using System.ComponentModel;

using SymeFen.Mobile.Core;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.Views
{
    public abstract class PrinelorContentPage<TViewResources, TViewModel> : ContentPage
                where TViewResources : SymeFen.Mobile.Core.ViewResources
                where TViewModel : QuanoLin.Mobile.ViewModels.ViewModel<TViewResources>
    {

        public bool ListenPropertyChanged { get; private set; }

        protected virtual void InitializeInternal(bool listenPropertyChanged = false, bool useLightWindowColor = false)
        {
            this.BackgroundColor = useLightWindowColor ? ((Color)Application.Current.Resources["WindowColorLight"]) : ((Color)Application.Current.Resources["WindowColor"]);

            if (this.BindingContext == null)
            {
                // Activator needs TViewModel to have a public parameterless constructor; a context
                // assigned before this call is kept.
                this.BindingContext = Activator.CreateInstance<TViewModel>();
            }
            NavigationPage.SetHasBackButton(this, ViewModel.ShowNavigationBackButton);
            NavigationPage.SetHasNavigationBar(this, ViewModel.ShowNavigationBar);
            NavigationPage.SetBackButtonTitle(this, "");

            // Binds by name to a property called Title on whatever the binding context is.
            this.SetBinding(ContentPage.TitleProperty, "Title");

            this.ListenPropertyChanged = listenPropertyChanged;

            ViewModel.Telemetry.TrackScreenView(this.GetType().Name);
        }

        protected override void OnAppearing()
        {
            if (ListenPropertyChanged)
            {
                ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            if (ListenPropertyChanged)
            {
                ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
            base.OnDisappearing();
        }

        protected virtual void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected TViewModel ViewModel
        {
            // Returns null before a context is set and throws InvalidCastException if the context
            // is not a TViewModel.
            get { return (TViewModel)this.BindingContext; }
        }

        /// <summary>
        /// Searches each internal child of the page in order and returns the first element with
        /// that name and type; returns null if the page is not an IPageController or nothing
        /// matches.
        /// </summary>
        public T FindTemplateElementByName<T>(Page page, string name) where T : Element
		{
			var pageController = page as IPageController;
			if (pageController == null)
				return null;
			
			foreach (Element child in pageController.InternalChildren)
			{
				var result = child.FindByName<T>(name);
				if (result != null)
					return result;
			}

			return null;
		}

        public bool IsAndroid()
        {
            return Device.RuntimePlatform == Device.Android;
        }

        public bool IsiOS()
        {
            return Device.RuntimePlatform == Device.iOS;
        }
    }
}
