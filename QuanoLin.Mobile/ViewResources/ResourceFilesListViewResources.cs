/*
 * Ties ResourceFilesListViewModel to the base view-resource type without adding any strings of its
 * own.
 */
using System;
using QuanoLin.Mobile.ViewModels.Resources;

namespace QuanoLin.Mobile.ViewResources
{
    public class ResourceFilesListViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(ResourceFilesListViewModel);
    }
}
