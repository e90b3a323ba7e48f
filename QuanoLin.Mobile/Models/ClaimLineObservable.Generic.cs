/*
 * Base for submitted-claim line view models that pair an item of type T with localized string
 * resources. Subclasses supply the line id and the submitted amount text.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
 {
     public abstract class ClaimLineObservable<T, TStringResources> : ObservableObject 
        where TStringResources : ExpensesViewResources
    {
        protected internal abstract string ItemClaimLineId { get; }
        string _TitleText = "";
        string _ExpenseType = "";

        /// <summary>
        /// Order matters here. Item must be set before TitleText, because ItemClaimLineId is an
        /// abstract member called from this constructor. It runs in the subclass before the
        /// subclass constructor body, so an override may rely only on Item and StringResources.
        /// </summary>
        public ClaimLineObservable(T item, TStringResources stringResources)
        {
            StringResources = stringResources;
            Item = item;
            TitleText = StringResources.ClaimLineCellText + " " + ItemClaimLineId;
            ExpenseType = StringResources.GetNonPropertyField("expenseTypeName");
        }

        /// <summary>
        /// Not stored: each read calls SubmittedAmountInternal, so it follows changes to Item.
        /// </summary>
        public string SubmittedAmount
        {
            get
            {
                return SubmittedAmountInternal();
            }
        }

        public T Item { get; set; }

        public  TStringResources StringResources { get; set; }

        public string TitleText
        {
            get
            {
                return _TitleText;
            }
            set
            {
                SetProperty(ref _TitleText, value);
            }
        }

        public string ExpenseType
        {
            get
            {
                return _ExpenseType;
            }
            set
            {
                SetProperty(ref _ExpenseType, value);
            }
        }

        protected internal abstract string SubmittedAmountInternal();
    }
 }
