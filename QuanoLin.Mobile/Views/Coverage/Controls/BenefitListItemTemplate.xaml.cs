/*
 * Code-behind for a XAML-compiled content view that adds no behavior of its own beyond loading its
 * markup.
 */
using FFImageLoading.Transformations;
using SymeFen.Mobile.Controls.Cards;
using SymeFen.Mobile.Services;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BenefitListItemTemplate : ContentView
	{
		public BenefitListItemTemplate()
		{
			// Builds the elements declared in the XAML, so without this call the view shows
			// nothing.
			InitializeComponent();
		}
	}
}
