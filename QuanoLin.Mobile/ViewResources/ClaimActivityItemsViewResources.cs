/*
 * Holds the view-resource strings tied to ClaimActivityItemsViewModel: one EmptyCollection string,
 * empty until assigned, written through the inherited SetProperty with its field passed by
 * reference.
 */
using System;
using QuanoLin.Mobile.ViewModels;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources
{
    public class ClaimActivityItemsViewResources: SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(ClaimActivityItemsViewModel);

        #region properties
        string _EmptyCollection = "";
        [ViewResource]
        public string EmptyCollection
        {
            get => _EmptyCollection;
            set => SetProperty(ref _EmptyCollection, value);
        }
        #endregion
    }
}
