/*
 * Loads prior-authorization entries from the resources API as soon as the view model is built and
 * keeps the full list in _items. It shows a filtered copy, grouped by initial, through
 * PriorAuthDrugs. Each search change goes through FilterItems, which rebuilds the grouped
 * collection from _items rather than changing the shown one in place. Tapping an entry downloads
 * its form to the cache directory and opens the share sheet. The email command downloads the same
 * file and attaches it, falling back to sharing if SendEmail throws; IsBusy is raised around
 * loading and downloads.
 */
using Microsoft.AppCenter.Crashes;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile;
using SymeFen.Mobile.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using TemplateEngine.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Resources
{
    public class PriorAuthViewModel : ViewModel<PriorAuthViewResources>
    {
        Command _SearchTextChangedCommand;
        Command<PriorAuthObservable> _PriorAuthTapped;
        Command<PriorAuthObservable> _EmailTapped;
        /// <summary>
        /// Starts as an empty string, so re-running the search before anything is typed counts as
        /// no filter and lists every item.
        /// </summary>
        string _SerchTerm = "";
        /// <summary>
        /// The full, unfiltered source list: it is replaced as a whole after loading, and
        /// FilterItems only reads it.
        /// </summary>
        BatchableObservableCollection<PriorAuthObservable> _items = new BatchableObservableCollection<PriorAuthObservable>();
        BatchableObservableCollection<Grouping<string, PriorAuthObservable>> _PriorAuthDrugs;

        public PriorAuthViewModel()
        {
            // The load is async void, so the constructor returns before data arrives and
            // PriorAuthDrugs stays null until the first FilterItems call.
            LoadPriorAuthForms();
        }

        async void LoadPriorAuthForms()
        {
            try
            {
                IsBusy = true;
                await MakeApiRequest(async () =>
                {
                    var priorAuths = await ApiServicesManager.Default.ResourcesApiService.GetPriorAuths();
                    if (priorAuths.Count == 0)
                    {
                        await DisplayAlert(StringResources.GetCommonField("informationTitle"), StringResources.GetNonPropertyField("noPriorAuth"));
                        await Navigation.PopAsync();
                    }
                    _items = priorAuths.ToObservable();
                    // An empty term copies every loaded entry into the grouped view.
                    FilterItems("");
                });
            }
            catch (ApiException ex)
            {
                // The retry callback re-runs the whole load, including the busy flag and the
                // empty-list check.
                HandleApiException(ex, () => LoadPriorAuthForms());
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Unable to load prior authorization, following error occured and has been logged.\r\nError:" + ex.Message);
                Crashes.TrackError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }


        public string SerchTerm
        {
            get => _SerchTerm;
            set
            {
                SetProperty(ref _SerchTerm, value);
                // Setting the term refilters at once, so a two-way binding gives live search
                // without the command.
                FilterItems(value);
            }
        }

        public Command SearchTextChangedCommand => _SearchTextChangedCommand ?? (_SearchTextChangedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(SearchTextChangedCommand));
            // Re-applies the stored term, for views that fire a command rather than set SerchTerm.
            FilterItems(_SerchTerm);
        }));

        public Command<PriorAuthObservable> PriorAuthTapped => _PriorAuthTapped ?? (_PriorAuthTapped = new Command<PriorAuthObservable>(async(obj) =>
        {
            TrackUserInteractionEvent(nameof(PriorAuthTapped));
            // Entries without a form do nothing: no download and no busy indicator.
            if (obj.IsPrioAuthFormAvailable)
            {

                try
                {
                    IsBusy = true;
                    var file = await DownloadPriorAuthFile(obj.PriorAuthFormUrl, obj.PriorAuth.FileNameEnglish);
                    // DownloadPriorAuthFile returns null on any failure, and the share sheet is
                    // skipped in that case.
                    if (!string.IsNullOrEmpty(file))
                    {
                    
                        await Share.RequestAsync(new ShareFileRequest()
                        {
                            Title = Title + " - " + obj.DrugName,
                            File = new ShareFile(file)
                        });
                    }

                }
                finally
                {
                    IsBusy = false;
                }
            }
        }));


        public Command<PriorAuthObservable> EmailTapped => _EmailTapped ?? (_EmailTapped = new Command<PriorAuthObservable>(async(obj) =>
        {
            TrackUserInteractionEvent(nameof(EmailTapped));
            IsBusy = true;
            var file = await DownloadPriorAuthFile(obj.PriorAuthFormUrl, obj.PriorAuth.FileNameEnglish);

            try
            {
                // SendEmail receives a factory for the message rather than a built message; the
                // attachment uses the downloaded path.
                SendEmail(() => new EmailMessage
                {
                    Subject = obj.DrugName + StringResources.Title,
                    Body = $"{obj.DrugName}\n{obj.PriorAuth.FileName}",
                    Attachments = { new EmailAttachment(file) }
                });
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                // Sharing is only offered when the download produced a local path.
                if (!string.IsNullOrEmpty(file))
                {
                    await Share.RequestAsync(new ShareFileRequest()
                    {
                        Title = Title + " - " + obj.DrugName,
                        File = new ShareFile(file)
                    });
                }
            }
            finally
            {
                IsBusy = false;
            }
        }));

        async Task<string> DownloadPriorAuthFile(string url, string fileName)
        {
            try
            {
                var client = new WebClient();
                // Each form is saved in the app cache under its English file name, so both tap
                // commands resolve the same local path for a given entry.
                string local = Path.Combine(FileSystem.CacheDirectory, fileName);
                await client.DownloadFileTaskAsync(url, local);
                return local;
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                // Failures are logged and turned into null, so callers check the path instead of
                // catching.
                return null;
            }
        }

        void FilterItems(string value)
        {
            var items = new BatchableObservableCollection<PriorAuthObservable>();

            if (string.IsNullOrEmpty(value))
            {
                items.AddRange(_items, true);
            }
            else
            {
                // Both sides are lower-cased for a case-insensitive substring match; for example,
                // "ator" matches "Atorvastatin".
                var searchTerm = value.ToLower();
                items.AddRange(_items.Where(t => t.DrugName.ToLower().Contains(searchTerm)), true);
            }

            // Sorting by Initial before grouping gives one group per initial in ascending order;
            // for example, drugs Bx, Ay and Az become A(Ay, Az) and B(Bx).
            var groups =
                items.OrderBy(item => item.Initial)
                             .GroupBy(item => item.Initial)
                             .Select(itemsGroup => new Grouping<string, PriorAuthObservable>(itemsGroup.Key, itemsGroup));
            // A new collection is assigned so the setter raises a change notification for the
            // whole list.
            PriorAuthDrugs = new BatchableObservableCollection<Grouping<string, PriorAuthObservable>>(groups);

            // CanLoadMore is true only when at least one group survives the filter.
            CanLoadMore = PriorAuthDrugs.Count > 0;
        }

        public BatchableObservableCollection<Grouping<string, PriorAuthObservable>> PriorAuthDrugs
        {
            get => _PriorAuthDrugs;
            set => SetProperty(ref _PriorAuthDrugs, value);
        }
    }
}
