/*
 * Base view model for the app's screens, layered on the shared core view model and adding the
 * app's state, services and helpers. It exposes an error message whose visibility follows its
 * text. It also wraps common tasks: fetching cached content by key and locale, requesting device
 * permissions, taking or picking photos, validating fields, composing email and starting the claim
 * flow. MakeApiRequest and HandleApiException work as a pair. An API error whose code equals the
 * re-login constant opens an authentication page that receives a retry, and other API errors go to
 * ErrorMessage or to a caller's handler.
 */
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Storage;
using Newtonsoft.Json;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.Views.Account;
using QuanoLin.Mobile.Views.SubmitClaim;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels
{
    public class ViewModel<T> : SymeFen.Mobile.Core.ViewModel<T> where T : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// An API error with this code is routed to re-authentication in HandleApiException instead
        /// of being shown as a message.
        /// </summary>
        private const uint SOAP_ERROR_RELOGIN_CODE = 0x10001008;
        public string DefaultDateFormat => AppSettings.DefaultDateFormat;
        public bool IsFrenchEnabled { get; set; }

        public bool IsSsoEnabled { get; set; }

        private bool _SubmitClaimAvailable;
        public bool SubmitClaimAvailable
        {
            get => _SubmitClaimAvailable;
            set => SetProperty(ref _SubmitClaimAvailable, value);
        }

        private string _AppVersion = VersionTracking.CurrentVersion;
        public string AppVersion
        {
            get => _AppVersion;
            set => SetProperty(ref _AppVersion, value);
        }

        private string _ErrorMessage = "";
        public string ErrorMessage
        {
            get => _ErrorMessage;
            set
            {
                SetProperty(ref _ErrorMessage, value);
                // Keeps the visibility flag in step with the text: null or empty hides the
                // message, and any other text shows it.
                ErrorMessageVisible = !string.IsNullOrEmpty(value);
            }
        }

        private bool _ErrorMessageVisible;
        public bool ErrorMessageVisible
        {
            get => _ErrorMessageVisible;
            set => SetProperty(ref _ErrorMessageVisible, value);
        }

        private LocalizationService _LocalizationService;
        /// <summary>
        /// Resolved once on first use. The as-cast yields null if the registered service is not a
        /// LocalizationService.
        /// </summary>
        public LocalizationService LocalizationService => _LocalizationService ?? (_LocalizationService = DependencyService.Resolve<ILocalizationService>() as LocalizationService);

        /// <summary>
        /// Shared state: every view model reads and writes this same default instance.
        /// </summary>
        public ApplicationState ApplicationState => SingletonManager<ApplicationState>.Default;

        private MessagingManager _MessagingManager;
        public MessagingManager MessagingManager => _MessagingManager ?? (_MessagingManager = DependencyService.Resolve<MessagingManager>());

        public ViewModel()
        {
            IsSsoEnabled = true;
            IsFrenchEnabled = false;
            // Without a member summary, SubmitClaimAvailable keeps its default of false.
            if (ApplicationState.MemberSummary != null)
                SubmitClaimAvailable = ApplicationState.MemberSummary.IsWebSubmitAccess;
        }

        public virtual void UnsubscribeFromMessages() { }

        /// <summary>
        /// This is async void, so callers cannot await it and the result arrives only through the
        /// callback. The cached content list is fetched with forceRefresh passed through, and the
        /// item is matched by key ignoring case. The callback receives the first text whose locale
        /// appears in the current locale, or null when either the item or such a text is missing.
        /// </summary>
        protected async void StartRetrievingContent(string key, Action<ContentItemText> callback, bool forceRefresh = false)
        {
            IsBusy = true;

            LoadingMessage = StringResources.GetLoadingMessage("loading");

            try
            {
                var contentItem = (await ApiServicesManager.Default.ContentCacheService.GetContent(forceRefresh)).FirstOrDefault(t => t.Key.Equals(key, StringComparison.OrdinalIgnoreCase));

                if (contentItem != null)
                    callback(contentItem.ContentItemText.FirstOrDefault(t => LocalizationService.CurrentLocale.Contains(t.Locale)));
                else
                    callback(null);
            }
            finally
            {
                // Clears the busy flag even when the fetch throws.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Checks each permission in order and requests any that is not granted. At the first one
        /// still refused, it offers to open the app settings and returns false without checking the
        /// rest. It returns true only when all end up granted, and an empty list returns true. Any
        /// exception is logged and also returns false.
        /// </summary>
        internal async Task<bool> InitializePermission(List<Permission> permissions)
        {
            try
            {
                foreach (var permission in permissions)
                {
                    var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);

                    if (status != PermissionStatus.Granted)
                    {
                        var result = await CrossPermissions.Current.RequestPermissionsAsync(permission);

                        // The request result may not contain this permission. In that case the
                        // earlier status is kept, and it still counts as refused.
                        if (result.ContainsKey(permission))
                            status = result[permission];

                        if (status != PermissionStatus.Granted)
                        {
                            if (await DisplayYesNo(StringResources.GetCommonField("changePermissionsTitle"), StringResources.GetCommonField("permissionsAlertText"), StringResources.GetCommonField("goToSettingsButton"), StringResources.GetCommonField("cancelButton")))
                            {
                                DependencyService.Get<ISettingsService>().OpenAppSettings();
                            }

                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }

            return true;
        }

        protected Task<bool> InitializeStoragePermissionsAsync()
        {
            return InitializePermission(new List<Permission>
                {
                    Permission.Storage
                });
        }

        protected Task<bool> InitializeCameraPermissionsAsync()
        {
            return InitializePermission(new List<Permission>
                {
                    Permission.Camera,
                    Permission.Storage
                });
        }

        /// <summary>
        /// Returns a stream of the new photo, or null when no camera is available or no photo comes
        /// back. Photos are taken at large size with compression quality 25.
        /// </summary>
        protected async Task<Stream> TakePicture()
        {
            // The media plugin must be initialized before its availability flags are read.
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Camera", ":( No camera available.");
                return null;
            }

            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                Directory = "Sample",
                Name = "test.jpg",
                PhotoSize = PhotoSize.Large,
                CompressionQuality = 25,
                AllowCropping = false
            });

            return file?.GetStreamWithImageRotatedForExternalStorage();
        }

        /// <summary>
        /// Same contract as TakePicture but picks from the photo library at medium size. It returns
        /// null when picking is unsupported or no photo is chosen.
        /// </summary>
        protected async Task<Stream> PickFromGallery()
        {
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await DisplayAlert("Error", "Cannot select photo");
                return null;
            }

            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions { RotateImage = false, PhotoSize = PhotoSize.Medium, CompressionQuality = 25 });

            return file?.GetStreamWithImageRotatedForExternalStorage();
        }

        /// <summary>
        /// This is async void, so the caller continues before any page push completes. On the
        /// re-login code, an authentication page receives the error and callbackWhenDone and is
        /// shown modally. Otherwise the error goes to handleNonReloginError if one is given; if
        /// not, the error text is placed in ErrorMessage.
        /// </summary>
        protected async void HandleApiException(ApiException apiException,
            Action callbackWhenDone = null,
            Action<ApiError> handleNonReloginError = null)
        {
            if (apiException.ApiError.ErrorCode == SOAP_ERROR_RELOGIN_CODE)
            {
                await Navigation.PushModalAsync(new NavigationPage(new AuthenticateView(apiException.ApiError, callbackWhenDone))
                {
                    BarTextColor = (Color)Application.Current.Resources["DarkTextColor"],
                    BarBackgroundColor = (Color)Application.Current.Resources["WindowColor"]
                });
            }
            else
            {
                if (handleNonReloginError == null)
                {
                    ErrorMessage = apiException.ApiError.Error;
                }
                else
                {
                    handleNonReloginError.Invoke(apiException.ApiError);
                }
            }
        }

        /// <summary>
        /// Returns true when the field is valid. On failure the message factory runs and a
        /// Validation with that message goes to assignProp. On success assignProp receives null,
        /// which clears any earlier error. For example, if shouldFail returns true, the method
        /// assigns a Validation and returns false.
        /// </summary>
        protected bool PerformFieldValidation(Func<bool> shouldFail, Func<string> message, Action<Validation> assignProp)
        {
            if (shouldFail.Invoke())
            {
                assignProp.Invoke(new Validation { Message = message.Invoke() });
                return false;
            }
            else
            {
                assignProp.Invoke(null);
                return true;
            }
        }

        /// <summary>
        /// Same as the other overload, but the message is looked up by its error key only when
        /// validation fails.
        /// </summary>
        protected bool PerformFieldValidation(Func<bool> shouldFail, string errorKey, Action<Validation> assignProp)
        {
            return this.PerformFieldValidation(shouldFail, () => StringResources.GetErrorMessage(errorKey), assignProp);
        }
        /// <summary>
        /// Starts the claim flow in a new modal navigation page, with a fresh SubmitNewClaimState
        /// replacing the choices from any earlier claim. Until the member-responsibilities
        /// agreement has been accepted, the responsibilities page comes first.
        /// </summary>
        protected async Task SubmitClaimTappedInternal()
        {
            // This must come before DetermineSubmitClaimPage, which writes ClaimType into the new
            // state.
            ApplicationState.SubmitNewClaimState = new SubmitNewClaimState();

            NavigationPage nav = null;

            if (!ApplicationState.SubmitClaimMemberResponsibilitiesAgreedTo)
            {
                // The lambdas capture nav, which is assigned below before the page can invoke
                // them.
                Action next = async () =>
                {
                    ApplicationState.SubmitClaimMemberResponsibilitiesAgreedTo = true;
                    await nav.PushAsync(DetermineSubmitClaimPage());
                    // After the next page is pushed, the responsibilities page at stack index 0 is
                    // removed so that going back does not return to it.
                    nav.Navigation.RemovePage(nav.Navigation.NavigationStack[0]);
                };

                Action cancel = async () =>
                {
                    ApplicationState.SubmitClaimMemberResponsibilitiesAgreedTo = false;
                    // Declining closes the whole modal flow from this view model's navigation.
                    await Navigation.PopModalAsync();
                };

                nav = new NavigationPage(new MemberResponsibilitiesView(next, cancel))
                {
                    BarTextColor = (Color)Application.Current.Resources["LightTextColor"],
                    BarBackgroundColor = (Color)Application.Current.Resources["PrimaryColor"]
                };
            }
            else
            {
                nav = new NavigationPage(DetermineSubmitClaimPage())
                {
                    BarTextColor = (Color)Application.Current.Resources["LightTextColor"],
                    BarBackgroundColor = (Color)Application.Current.Resources["PrimaryColor"]
                };
            }
            await Navigation.PushModalAsync(nav);
        }

        private Page DetermineSubmitClaimPage()
        {
            // When HCSA is available the user picks a claim type. Otherwise the claim is fixed as
            // a new claim and the flow goes straight to choosing the claimant.
            if (ApplicationState.MemberSummary.IsHCSAAvailable)
            {
                return new ClaimTypeSelectionView();
            }
            else
            {
                ApplicationState.SubmitNewClaimState.ClaimType = ClaimType.NewClaim;
                return new ClaimantSelectionView();
            }
        }

        /// <summary>
        /// On iOS below major version 10, composing is not attempted: an error alert is shown and a
        /// tracked error records the platform and version. On other platforms, a compose failure
        /// shows the same alert and is logged. composeEmail runs only when composing is attempted.
        /// </summary>
        protected internal async void SendEmail(Func<EmailMessage> composeEmail)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major < 10)
            {
                await DisplayAlert(StringResources.GetCommonField("composeEmailErrorTitle"), string.Format(StringResources.GetCommonField("composeEmailError"), "info@benefits.example"));
                Crashes.TrackError(new Exception("old iOS version, can't do compose email"), new Dictionary<string, string>() { { "devicePlatform", $"{DeviceInfo.Platform.ToString()}" }, { "deviceVersion", $"{DeviceInfo.VersionString}" } });
            }
            else
            {
                try
                {
                    await Email.ComposeAsync(composeEmail());
                }
                catch (Exception e)
                {
                    await DisplayAlert(StringResources.GetCommonField("composeEmailErrorTitle"), string.Format(StringResources.GetCommonField("composeEmailError"), "info@benefits.example"));
                    Crashes.TrackError(e);
                }
            }
        }

        /// <summary>
        /// Runs the callback with IsBusy set. An ApiException goes to HandleApiException with a
        /// retry that runs the callback again, and any other exception is shown in an alert and
        /// logged. The retry runs outside this method's busy flag and catch blocks.
        /// </summary>
        protected internal async Task MakeApiRequest(Func<Task> callback)
        {
            try
            {
                IsBusy = true;
                await callback();
            }
            catch (ApiException ae)
            {
                HandleApiException(ae, async () =>
                {
                    await callback();
                });
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", $"Unable to make API Request, following error occured and has been logged.\r\nError:{ex.Message}");
                Crashes.TrackError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
