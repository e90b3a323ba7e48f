/*
 * Wraps a claim list item for display. The constructor stores the item and immediately maps its
 * ClaimStatusEnum to a status icon, colour and status text. The submitted date and the profile
 * image are produced lazily on first read and then cached. The properties ending in Text are plain
 * labels that callers fill in.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
 {
     public class ClaimItemObservable : ObservableObject { 
        ClaimItem _ClaimItem;
        bool _ProfileImageAvailable;
        /// <summary>
        /// Null until a profile image path is found; SetProfileImage fills it.
        /// </summary>
        ImageSource profileImage;
        string _Status = "";
        string _ClaimNumber = "";
        string _StatusImage = "";
        Color _StatusColor = Color.Black;
        /// <summary>
        /// Null until SubmittedDate is first read. From then on it holds the formatted date for the
        /// object's lifetime.
        /// </summary>
        string _SubmittedDate;

        public ClaimItemObservable(ClaimItem item)
         {
             // ClaimItem is assigned before SetStatusImage, which reads it without a null check,
             // so a null item throws here.
             ClaimItem = item;
             SetStatusImage();
         }

        public string ClaimNumberText { get; set; }

        public string BenefitTypeText { get; set; }

        public string ProcessedDateText { get; set; }

        public string SubmittedDateText { get; set; }

        public string SubmittedAmountText { get; set; }

        public string PaidAmountText { get; set; }

        public string ClaimTypeText { get; set; }

        /// <summary>
        /// Assigning a new item later does not rerun SetStatusImage or clear the cached date and
        /// image, so those keep describing the first item.
        /// </summary>
        public ClaimItem ClaimItem
        {
            get
            {
                return _ClaimItem;
            }
            set
            {
                SetProperty(ref _ClaimItem, value);
            }
        }

        public bool ProfileImageAvailable
           {
               get
               {
                   return _ProfileImageAvailable;
               }
               set
               {
                   SetProperty(ref _ProfileImageAvailable, value);
               }
           }

           public ImageSource ProfileImage
            {
                get
                {
                    SetProfileImage();
                    return profileImage;
                }
            }

            /// <summary>
            /// Looks up the image by the first entry of the item's DependentId collection. The
            /// null-conditional makes a null ClaimItem compare as false, and an empty collection
            /// also skips the lookup. A found path is cached and flips ProfileImageAvailable to
            /// true. A missing path leaves the field null, so the lookup repeats on the next read.
            /// </summary>
            void SetProfileImage()
            {
                if (profileImage == null) {
                    if (ClaimItem?.DependentId.Length > 0)
                    {
                        var profileImagePath = SingletonManager<ApplicationState>.Default.GetProfileImagePath(ClaimItem.DependentId[0].ToString());
                        if (profileImagePath != null)
                        {
                            profileImage = ImageSource.FromFile(profileImagePath);
                            ProfileImageAvailable = true;
                        }
                    }
                }
            }

        public string Status
          {
              get
              {
                  return _Status;
              }
              set
              {
                  SetProperty(ref _Status, value);
              }
          }

        public string ClaimNumber
          {
              get
              {
                  return _ClaimNumber;
              }
              set
              {
                  SetProperty(ref _ClaimNumber, value);
              }
          }

        public string StatusImage
          {
              get
              {
                  return _StatusImage;
              }
              set
              {
                  SetProperty(ref _StatusImage, value);
              }
          }

          public Color StatusColor
          {
              get
              {
                  return _StatusColor;
              }
              set
              {
                  SetProperty(ref _StatusColor, value);
              }
          }

          /// <summary>
          /// False when ClaimItem is null, because the lifted comparison of null with 0 is false.
          /// </summary>
          public bool HasReceipts
          {
              get
              {
                  return ClaimItem?.Receipts.Count > 0;
              }
          }

              public string SubmittedDate
        {
            get
            {
                if (_SubmittedDate==null) {
                    _SubmittedDate = ClaimItem.SubmittedDate.ToString(AppSettings.DefaultDateFormat);
                }
                return _SubmittedDate;
            }
        }

        public bool IsPending
        {
            get
            {
                // A null ClaimItem yields false, since a null status never equals Pending.
                return ClaimItem?.ClaimStatusEnum==ClaimStatus.Pending;
            }
        }

        /// <summary>
        /// Statuses outside these five cases set nothing, which leaves StatusImage and Status empty
        /// and StatusColor black. Closed reuses the rejected icon and colour. The status text comes
        /// from the item's ClaimStatus string, not from the enum name.
        /// </summary>
        void SetStatusImage()
        {
            switch (ClaimItem.ClaimStatusEnum)
            {
                case ClaimStatus.Approved:
                    StatusImage = "resource://QuanoLin.Mobile.Images.Home.approved.svg";
                    StatusColor = Color.FromHex("#FF438D48");
                    Status = ClaimItem.ClaimStatus;
                    break;
                case ClaimStatus.Rejected:
                    StatusImage = "resource://QuanoLin.Mobile.Images.Home.rejected.svg";
                    StatusColor = Color.FromHex("#FFE1214F");
                    Status = ClaimItem.ClaimStatus;
                    break;
                case ClaimStatus.Reversed:
                    StatusImage = "resource://QuanoLin.Mobile.Images.Home.reversed.svg";
                    StatusColor = Color.FromHex("#FF212121");
                    Status = ClaimItem.ClaimStatus;
                    break;
                case ClaimStatus.Pending:
                    StatusImage = "resource://QuanoLin.Mobile.Images.Home.pending.svg";
                    StatusColor = Color.FromHex("#FFFF8A21");
                    Status = ClaimItem.ClaimStatus;
                    break;
                case ClaimStatus.Closed:
                    StatusImage = "resource://QuanoLin.Mobile.Images.Home.rejected.svg";
                    StatusColor = Color.FromHex("#FFE1214F");
                    Status = ClaimItem.ClaimStatus;
                    break;
            }
        }
    }
 }
