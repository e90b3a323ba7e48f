/*
 * Holds one [ViewResource] string, SearchLabel, for FaqItemsViewModel; it is backed by the field
 * _SearchLabell, which starts empty and is written through SetProperty.
 */
using System;
using QuanoLin.Mobile.ViewModels.Settings;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources
{
    public class FaqItemsViewResources: SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(FaqItemsViewModel);

        #region properties
        string _SearchLabell = "";
        [ViewResource]
        public string SearchLabel
        {
            get => _SearchLabell;
            set => SetProperty(ref _SearchLabell, value);
        }
        #endregion
    }
}
