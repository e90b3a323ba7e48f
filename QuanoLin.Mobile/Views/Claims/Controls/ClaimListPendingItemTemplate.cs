/*
 * A Xamarin.Forms content view whose layout comes from its paired XAML, which is compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuanoLin.Mobile.Converters;
using SymeFen.Mobile.Converters;

using QuanoLin.Mobile.Controls;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;

namespace QuanoLin.Mobile.Views.Claims.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimListPendingItemTemplate : ContentView
	{
		public ClaimListPendingItemTemplate()
		{
			// Builds the controls declared in the XAML; without this call the view has no content.
			InitializeComponent();
		}
	}
}
