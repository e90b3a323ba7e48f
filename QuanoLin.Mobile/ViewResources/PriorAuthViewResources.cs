/*
 * Holds two [ViewResource] strings, PriorAuthNotes and SearchLabel, for PriorAuthViewModel, each
 * starting empty and set through the inherited SetProperty.
 */
using System;
using QuanoLin.Mobile.ViewModels.Resources;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources
{
    public class PriorAuthViewResources: SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(PriorAuthViewModel);

        #region properties
        string _PriorAuthNotes = "";
        [ViewResource]
        public string PriorAuthNotes
        {
            get => _PriorAuthNotes;
            set => SetProperty(ref _PriorAuthNotes, value);
        }

        /// <summary>
        /// A separate field from FaqItemsViewResources.SearchLabel, so each class keeps its own
        /// search label value.
        /// </summary>
        string _SearchLabel = "";
        [ViewResource]
        public string SearchLabel
        {
            get => _SearchLabel;
            set => SetProperty(ref _SearchLabel, value);
        }
        #endregion
    }
}
