/*
 * Holds the view-resource strings tied to AboutViewModel: a single VersionLabel that reads as an
 * empty string until assigned and is written through the inherited SetProperty.
 */
using System;
using QuanoLin.Mobile.ViewModels.Settings;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class AboutViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(AboutViewModel);

        #region properties
        string _VersionLabel = "";
        [ViewResource]
        public string VersionLabel
        {
            get => _VersionLabel;
            set => SetProperty(ref _VersionLabel, value);
        }
        #endregion
    }
}
