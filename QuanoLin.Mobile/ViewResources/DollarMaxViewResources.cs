/*
 * Gives DollarMaxViewModel four strings for period and amount labels. Each is backed by a private
 * field that starts as "" and is set through SetProperty.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class DollarMaxViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This points the strings below at DollarMaxViewModel.
        /// </summary>
        protected override Type ViewModelType => typeof(DollarMaxViewModel);
        #region Member Variables

        // Page: DollarMax
        [ViewResource] public string PeriodText { get => _PeriodText; set => SetProperty(ref _PeriodText, value); }
        /// <summary>
        /// ToText is separate from PeriodText, so the two period labels are worded on their own.
        /// </summary>
        [ViewResource] public string ToText { get => _ToText; set => SetProperty(ref _ToText, value); }
        [ViewResource] public string AvailableText { get => _AvailableText; set => SetProperty(ref _AvailableText, value); }
        [ViewResource] public string UsedText { get => _UsedText; set => SetProperty(ref _UsedText, value); }

        #endregion
        
        #region Members (Assigned)
        private string _PeriodText = "";
        private string _ToText = "";
        private string _AvailableText = "";
        private string _UsedText = "";
        #endregion
       
    }
}
