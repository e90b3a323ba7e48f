/*
 * Holds four [ViewResource] strings for UnitMaxViewModel, each backed by a private field that
 * starts empty and is set through the inherited SetProperty.
 */
using System;
using QuanoLin.Mobile.ViewModels.Coverage;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class UnitMaxViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(UnitMaxViewModel);

        #region properties
        string _PeriodText = "";
        [ViewResource]
        public string PeriodText
        {
            get => _PeriodText;
            set => SetProperty(ref _PeriodText, value);
        }

        /// <summary>
        /// ToText here has its own field, separate from HomeViewResources.ToText, so a value set on
        /// one class does not appear on the other.
        /// </summary>
        string _ToText = "";
        [ViewResource]
        public string ToText
        {
            get => _ToText;
            set => SetProperty(ref _ToText, value);
        }

        /// <summary>
        /// AvailableText and UsedText are independent; nothing here computes one from the other.
        /// </summary>
        string _AvailableText = "";
        [ViewResource]
        public string AvailableText
        {
            get => _AvailableText;
            set => SetProperty(ref _AvailableText, value);
        }

        string _UsedText = "";
        [ViewResource]
        public string UsedText
        {
            get => _UsedText;
            set => SetProperty(ref _UsedText, value);
        }
        #endregion
    }
}
