using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Services.Api;
using QuanoLin.Mobile.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimDetailsReceiptView : ClaimDetailsReceiptViewXaml
    {
        public ClaimDetailsReceiptView(ClaimItemObservable claim)
        {
            InitializeComponent();

            InitializeInternal(false, false);

            ViewModel.IsBusy = true;
            ViewModel.SetClaimItem(claim);

            LoadReceiptsViews(claim.ClaimItem.ClaimId);
        }

        async void LoadReceiptsViews(int ClaimId)
        {
            try
            {
                var claimData = await ApiServicesManager.Default.ClaimsApiService.GetClaimDetail(ClaimId);

                var receipts = claimData.Receipts.ToObservable();

                foreach (var receipt in receipts)
                {
                    var receiptImageView = new SubmitClaim.ReceiptImageView(receipt, null, 140, true);

                    container.Children.Add(receiptImageView);
                }
            }
            catch { }
            finally
            {
                ViewModel.IsBusy = false;
            }
        }
    }

#if LEFT_OUT_COPY // a fuller copy of this class is built (README: files left out)
    public class ClaimDetailsReceiptViewXaml : BaseContentPage<ClaimDetailsReceiptViewModel>
    {
    }
#endif
}
