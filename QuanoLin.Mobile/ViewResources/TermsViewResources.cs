/*
 * Pairs TermsViewModel with the core resource base and declares no strings of its own.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources
{
    public class TermsViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.TermsViewModel);

    }
}
