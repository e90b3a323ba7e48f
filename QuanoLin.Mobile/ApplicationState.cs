/*
 * Holds the signed-in member's cached data and persists it as one JSON document in Preferences
 * under a single key. The constructor fills the object from that JSON. Each setter that calls Save
 * rewrites the whole document, so the stored copy follows every such assignment. Members marked
 * JsonIgnore are never stored, and profile pictures are kept apart as one JPEG file per dependent
 * id in the app data directory.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.Mobile;
using QuanoLin.Mobile.Models;
using SymeFen.Identity;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Essentials;

namespace QuanoLin.Mobile
{
    public class ApplicationState
    {
        private const string STATE_KEY = "ApplicationState";

        public ApplicationState()
        {
            var json = Preferences.Get(STATE_KEY, null);
            if (json != null)
            {
                // PopulateObject assigns through the public setters, which call Save; the flag
                // makes those calls return early so that loading does not rewrite the stored JSON.
                _Loading = true;
                JsonConvert.PopulateObject(json, this);
                _Loading = false;
            }
        }

        private bool _Loading;

        /// <summary>
        /// Private fields are not serialized by default, so this summary is stored only through the
        /// public properties that wrap it.
        /// </summary>
        private MobileSummary _Summary = new MobileSummary();

        /// <summary>
        /// Only assignment saves. Changing a member of the returned object, such as
        /// UserProfile.SecurityQuestion, needs an explicit Save.
        /// </summary>
        public MemberSummary MemberSummary { get => _Summary.MemberSummary; set { _Summary.MemberSummary = value; Save(); } }

        public UserProfile UserProfile { get => _Summary.UserProfile; set { _Summary.UserProfile = value; Save(); } }

        public ClaimsFilterCriteria ClaimsFilters { get => _Summary.FilterDetails; set { _Summary.FilterDetails = value; Save(); } }

        public Claims Claims { get => _Summary.Claims; set { _Summary.Claims = value; Save(); } }

        public ClaimsSummary ClaimsSummary { get => _Summary.ClaimsSummary; set { _Summary.ClaimsSummary = value; Save(); } }

        public BenefitPaidSummary BenefitPaidSummary { get => _Summary.BenefitSpendSummary; set { _Summary.BenefitSpendSummary = value; Save(); } }

        public List<BenefitType> BenefitTypes { get => _Summary.BenefitTypes; set { _Summary.BenefitTypes = value; Save(); } }

        /// <summary>
        /// Its setter does not call Save, so changes here are stored only when some other save
        /// runs.
        /// </summary>
        public ClaimFilterDetails ClaimFilterDetails { get; set; } = new ClaimFilterDetails();

        private bool _SubmitClaimMemberResponsibilitiesAgreedTo;

        public bool SubmitClaimMemberResponsibilitiesAgreedTo { get => _SubmitClaimMemberResponsibilitiesAgreedTo; set { _SubmitClaimMemberResponsibilitiesAgreedTo = value; Save(); } }

        [JsonIgnore]
        public SubmitNewClaimState SubmitNewClaimState { get; set; } = new SubmitNewClaimState();

        [JsonIgnore]
        public string Username => SingletonManager<AppPreferences>.Default.TokenResponse?.GetUsername();

        [JsonIgnore]
        public bool IsQuanoLin => true;

        public bool IsValid()
        {
            // Filters, benefit types and the benefit paid summary are not required for the state
            // to count as valid.
            return MemberSummary != null && UserProfile != null && Claims != null && ClaimsSummary != null;
        }

        public void Save()
        {
            if (_Loading)
            {
                return;
            }

            Preferences.Set(STATE_KEY, JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// Resets everything in memory and removes the stored JSON; profile picture files are left
        /// on disk.
        /// </summary>
        public void Clear()
        {
            _Summary = new MobileSummary();
            ClaimFilterDetails = new ClaimFilterDetails();
            // This setter calls Save and writes the emptied state; the Remove that follows then
            // deletes it, so it must stay last.
            SubmitClaimMemberResponsibilitiesAgreedTo = false;
            SubmitNewClaimState = new SubmitNewClaimState();
            Preferences.Remove(STATE_KEY);
        }

        public string GetProfileImagePath(string dependentId)
        {
            var path = ProfileImagePath(dependentId);
            return File.Exists(path) ? path : null;
        }

        public byte[] GetProfileImageBytes(string dependentId)
        {
            var path = GetProfileImagePath(dependentId);
            return path == null ? null : File.ReadAllBytes(path);
        }

        public void SaveProfileImage(string dependentId, Stream stream)
        {
            // File.Create overwrites any existing picture, and copying starts at the stream's
            // current position.
            using (var file = File.Create(ProfileImagePath(dependentId)))
            {
                stream.CopyTo(file);
            }
        }

        public void DeleteProfileImage(string dependentId)
        {
            // File.Delete does not throw when the file is already absent.
            File.Delete(ProfileImagePath(dependentId));
        }

        private static string ProfileImagePath(string dependentId)
        {
            // For dependent id "42" this gives profile_42.jpg inside the app data directory.
            return Path.Combine(FileSystem.AppDataDirectory, $"profile_{dependentId}.jpg");
        }
    }
}
