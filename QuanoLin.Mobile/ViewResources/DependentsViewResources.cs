/*
 * Holds the strings for DependentsViewModel in two groups: picture choices and dependent details.
 * Each ViewResource property keeps its value in a private field that starts as "", and its setter
 * passes that field by ref to SetProperty.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class DependentsViewResources : SymeFen.Mobile.Core.ViewResources
    { 
        /// <summary>
        /// This links the strings to DependentsViewModel.
        /// </summary>
        protected override Type ViewModelType => typeof(DependentsViewModel);

        #region Member Variables
        /// <summary>
        /// These picture option strings go with OptionsQuestion, and each is a separate property
        /// with its own field.
        /// </summary>
        [ViewResource] public string DeletePictureText { get => _deletePictureText; set => SetProperty(ref _deletePictureText, value); }
        [ViewResource] public string UseExistingPictureText { get => _useExistingPictureText; set => SetProperty(ref _useExistingPictureText, value); }
        [ViewResource] public string TakePictureText { get => _takePictureText; set => SetProperty(ref _takePictureText, value); }
        [ViewResource] public string OptionsQuestion { get => _optionsQuestion; set => SetProperty(ref _optionsQuestion, value); }

        /// <summary>
        /// These detail labels use fields whose names start with a capital letter, unlike the
        /// picture fields above.
        /// </summary>
        [ViewResource] public string RelationshipText { get => _RelationshipText; set => SetProperty(ref _RelationshipText, value); }
        [ViewResource] public string BirthDateText { get => _BirthDateText; set => SetProperty(ref _BirthDateText, value); }
        [ViewResource] public string PrimaryRelationshipCategoryText { get => _PrimaryRelationshipCategoryText; set => SetProperty(ref _PrimaryRelationshipCategoryText, value); }

        #endregion

        #region Members (Assigned)
        // Page: Dependent Summary
        // Group: Post actions
        private string _deletePictureText = "";
        /// <summary>
        /// The initial values are empty strings, so none of these labels is null before it is set.
        /// </summary>
        private string _useExistingPictureText = "";
        private string _takePictureText = "";
        private string _optionsQuestion = "";
        // Section: Dependent Details
        private string _RelationshipText = "";
        private string _BirthDateText = "";
        private string _PrimaryRelationshipCategoryText = "";
        #endregion
    }
}
