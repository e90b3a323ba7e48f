using System;
using System.ComponentModel;
using System.Threading.Tasks;
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using Plugin.Media.Abstractions;
using SymeFen.Mobile.Controls.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using FFImageLoading.Work;

namespace QuanoLin.Mobile.Views.SubmitClaim
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CobExplanationView : CobExplanationViewXaml
	{
		public CobExplanationView(Action doneCallback) : base()
		{
			InitializeComponent();
			ViewModel.PropertyChanged += OnViewModelPropertyChanged;
			this.On<iOS>().SetUseSafeArea(true);

			InitializeInternal(listenPropertyChanged: false, useLightWindowColor: false);

			ViewModel.DoneCallback = doneCallback;

			SetWebViewContent(ViewModel.Content);

			webview.Navigating += Webview_Navigating;
		}

		void Webview_Navigating(object sender, WebNavigatingEventArgs e)
		{
			if(e.Url.StartsWith("file://"))
				return;
			
			webview.IsVisible = false;
			e.Cancel = true;
			// Non-http schemes are cancelled without being opened anywhere.
			if (e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
			{
				Device.OpenUri(new System.Uri(e.Url));
			}

			// The view stays hidden while the cancelled navigation settles. After 600 ms it goes
			// back and reappears on the main thread, where view changes must run.
			Task.Run(async () =>
			{
				await Task.Delay(600);
				Device.BeginInvokeOnMainThread(() =>
				{
					webview.GoBack();
					webview.IsVisible = true;
				});
			});
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
			webview.Navigating -= Webview_Navigating;
		}

		protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a Content change reloads the HTML. Every property change still reaches the base
			// handler.
			if (e.PropertyName.Equals("Content"))
			{
				SetWebViewContent(ViewModel.Content);
			}

			base.OnViewModelPropertyChanged(sender, e);
		}

		public void SetWebViewContent(string content)
		{
			webview.Source = new HtmlWebViewSource
			{
				Html = content
			};
		}
	}

	public class CobExplanationViewXaml : PrinelorContentPage<CobExplanationViewResources, CobExplanationViewModel>
	{
		public CobExplanationViewXaml() : base() { }
	}
}
