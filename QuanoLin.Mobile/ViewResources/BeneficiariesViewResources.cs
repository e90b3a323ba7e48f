/*
 * Ties BeneficiariesViewModel to the shared ViewResources base and declares no resource strings of
 * its own.
 */
using QuanoLin.Mobile.ViewModels.Coverage;
using SymeFen.Mobile.Core;
using System;

namespace QuanoLin.Mobile.ViewResources
{
	public class BeneficiariesViewResources : SymeFen.Mobile.Core.ViewResources
	{
		protected override Type ViewModelType => typeof(BeneficiariesViewModel);
	}
}
