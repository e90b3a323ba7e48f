/*
 * Presents one processed claim line. It maps the line's status to an icon, colour and text,
 * gathers the explanation-of-benefits messages, and exposes formatted dates and amounts computed
 * from ClaimLine on each read. NAText and the label properties ending in Text are assigned by
 * callers. This non-generic type is distinct from the generic ClaimLineObservable base used for
 * submitted lines.
 */
using System;
using System.Collections.Generic;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
 {
     public class ClaimLineObservable : ObservableObject
     {
         public List<string> _ClaimLineMessages;
         Color _StatusColor = Color.Black;
         string _Status = "";
         string _StatusImage = "";

         /// <summary>
         /// ClaimLine is set first because both helpers read it. A null item throws in
         /// SetStatusImage.
         /// </summary>
         public ClaimLineObservable(ClaimLine item)
         {
             ClaimLine = item;
             SetStatusImage();
             SetClaimLineMessages();
         }

        /// <summary>
        /// The list is built only when at least one explanation of benefits exists. Otherwise
        /// ClaimLineMessages stays null rather than empty, so bindings see null. Messages keep the
        /// model's order.
        /// </summary>
        void SetClaimLineMessages() {
            if (ClaimLineMessagesAvailable)
            {
                ClaimLineMessages = new List<string>();
                foreach (var eob in ClaimLine.ExplanationOfBenefits)
                {
                    ClaimLineMessages.Add(eob.ExplanationOfBenefitsMessage);
                }
            }
        }

        /// <summary>
        /// Same mapping as the claim item view. Statuses outside the five cases leave Status and
        /// StatusImage empty and StatusColor black, and Closed reuses the rejected icon and colour.
        /// </summary>
        void SetStatusImage()
         {
             switch (ClaimLine.Status)
             {
                 case ClaimStatus.Approved:
                     StatusImage = "resource://QuanoLin.Mobile.Images.Home.approved.svg";
                     StatusColor = Color.FromHex("#FF438D48");
                     Status = ClaimLine.ClaimLineStatus;
                     break;
                 case ClaimStatus.Rejected:
                     StatusImage = "resource://QuanoLin.Mobile.Images.Home.rejected.svg";
                     StatusColor = Color.FromHex("#FFE1214F");
                     Status = ClaimLine.ClaimLineStatus;
                     break;
                 case ClaimStatus.Reversed:
                     StatusImage = "resource://QuanoLin.Mobile.Images.Home.reversed.svg";
                     StatusColor = Color.FromHex("#FF212121");
                     Status = ClaimLine.ClaimLineStatus;
                     break;
                 case ClaimStatus.Pending:
                     StatusImage = "resource://QuanoLin.Mobile.Images.Home.pending.svg";
                     StatusColor = Color.FromHex("#FFFF8A21");
                     Status = ClaimLine.ClaimLineStatus;
                     break;
                 case ClaimStatus.Closed:
                     StatusImage = "resource://QuanoLin.Mobile.Images.Home.rejected.svg";
                     StatusColor = Color.FromHex("#FFE1214F");
                     Status = ClaimLine.ClaimLineStatus;
                     break;
             }
         }
        
         /// <summary>
         /// Recomputed from the model on each read, independent of whether ClaimLineMessages was
         /// filled.
         /// </summary>
         public bool ClaimLineMessagesAvailable
         {
             get
             {
                return ClaimLine.ExplanationOfBenefits.Count > 0;
             }
         }

         public List<string> ClaimLineMessages
         {
             get
             {
                 return _ClaimLineMessages;
             }
             set
             {
                 SetProperty(ref _ClaimLineMessages, value);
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

         /// <summary>
         /// Private setter: only the constructor assigns it, so the status and messages derived
         /// from it stay consistent with it.
         /// </summary>
         public ClaimLine ClaimLine {
             get;
             private set;
         }

        public string ServiceDescriptionText { get; set; }

        /// <summary>
        /// Pass-through properties like this one read the model on every access. They have no
        /// backing field and call no SetProperty.
        /// </summary>
        public string ServiceDescription
        {
            get
            {
                return ClaimLine.ServiceCodeDescription;
            }
        }

        public string ProcessDate
        {
            get
            {
                // default(DateTime), midnight on 1 January of year 1, stands for a line not yet
                // processed, and NAText is shown instead of a date.
                if (ClaimLine.ProcessedDate == default(DateTime))
                {
                    return NAText;
                }
                return ClaimLine.ProcessedDate.ToString(AppSettings.DefaultDateFormat);
            }
        }

        public string NAText { get; set; }

        public string ProcessDateText { get; set; }

        public string ServiceDate
        {
            get
            {
                return ClaimLine.ServiceDate.ToString(AppSettings.DefaultDateFormat);
            }
        }

        public string ServiceDateText { get; set; }

        public string SubmittedAmount
        {
            get
            {
                // The submitted amount is turned into a string before ToCurrency(2), while
                // PaidAmount calls ToCurrency(2) on the value itself, so the two go through
                // different ToCurrency overloads.
                return ClaimLine.SubmitedAmmount.ToString().ToCurrency(2);
            }
        }

        public string SubmittedAmountText { get; set; }

        public string PaidAmount
        {
            get
            {
                return ClaimLine.TotalPayAmmount.ToCurrency(2);
            }
        }

        public string PaidAmountText { get; set; }

        public string PayeeTypeText { get; set; }

        public string PayeeType
        {
            get
            {
                return ClaimLine.PayeeType;
            }
        }

        /// <summary>
        /// Settable only within the assembly, unlike the other label properties.
        /// </summary>
        public string ClaimTypeText { get; internal set; }

        public string ClaimType
        {
            get
            {
                return ClaimLine.ClaimType;
            }
        }
    }
 }
