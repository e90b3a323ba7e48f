/*
 * Loads FAQ entries from the FAQ API in the current language and shows them in FaqItems, filtered
 * by a search term. _items keeps the full downloaded list. FilterItems rebuilds FaqItems from it
 * whenever the search changes, through both the SerchTerm setter and SearchTextChangedCommand.
 * Tapping an entry pushes a detail view for that entry.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources;

using SymeFen.Mobile.Core;
using Xamarin.Forms;
using QuanoLin.Mobile.Views.Settings;
using System.Linq;
using System.Collections.Generic;

namespace QuanoLin.Mobile.ViewModels.Settings
{
    public class FaqItemsViewModel : ViewModel<FaqItemsViewResources>
    {

        #region Variables

        private Command _SearchTextChangedCommand;
        private Command<FaqItem> _FaqItemTappedCommand;
        private string _SerchTerm = "";
        /// <summary>
        /// The bound collection; FilterItems replaces its contents instead of swapping the
        /// instance.
        /// </summary>
        private BatchableObservableCollection<FaqItem> _FaqItems = new BatchableObservableCollection<FaqItem>();
        /// <summary>
        /// The full unfiltered list, replaced only by a successful download.
        /// </summary>
        private List<FaqItem> _items = new List<FaqItem>();

        #endregion

        #region Constructors

        public FaqItemsViewModel()
        {
            StartDownloadingFaq();
            // StartDownloadingFaq is async void and returns at its first await, so this fills
            // FaqItems from _items as it stands then, normally still empty; the download refills
            // the list when it completes.
            FilterItems("");
        }
        #endregion

        #region Properties

        public BatchableObservableCollection<FaqItem> FaqItems
        {
            get { return _FaqItems; }
            set { SetProperty(ref _FaqItems, value); }
        }

        public Command SearchTextChangedCommand => _SearchTextChangedCommand ?? (_SearchTextChangedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(SearchTextChangedCommand));
            FilterItems(SerchTerm);
        }));

        public string SerchTerm
        {
            get { return _SerchTerm; }
            set 
            { 
                // FilterItems runs on every set, even when SetProperty finds the value unchanged.
                SetProperty(ref _SerchTerm, value);
                FilterItems(value);
            }
        }

        public Command<FaqItem> FaqItemTappedCommand => _FaqItemTappedCommand ?? (_FaqItemTappedCommand = new Command<FaqItem>(async (item) =>
        {
            // A null item is ignored without logging.
            if (item != null)
            {
                TrackUserInteractionEvent(nameof(FaqItemTappedCommand));
                await Navigation.PushAsync(new FaqItemView(item, StringResources.Title));
            }
        }));

        #endregion
        private async void StartDownloadingFaq()
        {
            IsBusy = true;
            // The message is looked up by its key in the localized loading messages.
            LoadingMessage = StringResources.GetLoadingMessage("loading");
            try
            {
                _items = await ApiServicesManager.Default.FaqApiService.GetFaqItems(LocalizationService.IsEnglish, false);
                // Shows the full list once the items arrive, not one filtered by any term already
                // typed.
                FilterItems("");
            }
            catch (System.Exception)
            {
                // Keep the current list when the FAQ items cannot be loaded.
            }
            finally
            {
                IsBusy = false;
            }
        }
        private void FilterItems(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                FaqItems.AddRange(_items, replaceAll: true);
            }
            else
            {
                var searchTerm = value.ToLower();
                FaqItems.AddRange(_items.Where((t) => 
                {
                    return t.Question.Content.ToLower().Contains(searchTerm) || t.Answer.Content.ToLower().Contains(searchTerm);
                }), replaceAll: true);
            }

            // CanLoadMore is true only while at least one item is shown; a search that matches
            // nothing makes it false.
            CanLoadMore = FaqItems.Count > 0;
        }
    }
}
