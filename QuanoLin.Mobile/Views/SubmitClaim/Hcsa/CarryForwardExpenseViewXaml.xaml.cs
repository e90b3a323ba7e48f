/*
 * Claim page for carry-forward expenses that binds its resources and view model types to the
 * shared claim page base.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
	public partial class CarryForwardExpenseViewXaml : ClaimContentPage<CarryForwardExpenseViewResources, CarryForwardExpenseViewModel>
	{
		/// <summary>
		/// Supplies no footer grid to the base page.
		/// </summary>
		internal override Grid Footer => null;

		public CarryForwardExpenseViewXaml()
		{
		}
	}
}
