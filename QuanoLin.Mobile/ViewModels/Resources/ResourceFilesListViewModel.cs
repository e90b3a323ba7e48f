/*
 * Holds a bindable list of resource files and, on tap, opens a file by appending the item's URL to
 * a fixed base address and handing it to the device. Items starts unset and must be assigned from
 * outside before anything shows.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Functions;
using SymeFen.Mobile.Core.Resources;
using SymeFen.Mobile.Core.Tracing;
using System;
using TemplateEngine.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Resources
{
	public class ResourceFilesListViewModel : ViewModel<ResourceFilesListViewResources>
	{
		BatchableObservableCollection<ResourceFileObservable> _Items;
		Command<ResourceFileObservable> _ItemTappedCommand;

		public ResourceFilesListViewModel()
		{

		}

		public BatchableObservableCollection<ResourceFileObservable> Items
		{
			get => _Items;
			set => SetProperty(ref _Items, value);
		}
		public Command<ResourceFileObservable> ItemTappedCommand => _ItemTappedCommand ?? (_ItemTappedCommand = new Command<ResourceFileObservable>((Item) =>
		{
			TrackUserInteractionEvent(nameof(ItemTappedCommand));

			// The item's URL is joined to the base with no separator, so it must carry its own
			// leading slash.
			Device.OpenUri(new Uri("https://api.benefitsportal.example" + Item.URL));

		}));
	}
}
