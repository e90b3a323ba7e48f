/*
 * Base for the claim submission pages. It gives them the shared SubmitNewClaimState, a navigation
 * object that works whether or not the flow is shown modally, and Back, Next and Cancel commands.
 * Subclasses supply the Next behaviour and may override Back. Back leaves the modal flow when it
 * is at the flow's first page. Cancel, after a confirmation, returns to the root and closes the
 * modal.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
	public abstract class SubmitClaimViewModel<T> : ViewModel<T> where T : SymeFen.Mobile.Core.ViewResources
	{
		private Command _BackTappedCommand;
		private Command _NextTappedCommand;
		private Command _CancelTappedCommand;
		private bool _BackButtonEnabled = true;
		private bool _NextButtonEnabled = true;

		protected SubmitClaimViewModel()
		{
			ShowNavigationBar = true;
		}

		/// <summary>
		/// Every page in the flow reads the same object from ApplicationState, so changes made on
		/// one page are seen by the next.
		/// </summary>
		public SubmitNewClaimState SubmitNewClaimState
		{
			get { return ApplicationState.SubmitNewClaimState; }
		}

		/// <summary>
		/// When any modal is showing, pushes and pops go to the first modal page's navigation
		/// stack, which holds the claim flow, instead of this page's own stack.
		/// </summary>
		public INavigation SubmitClaimNavigation
		{
			get
			{
				if (Navigation.ModalStack.Count == 0)
				{
					return Navigation;
				}
				else
				{
					return Navigation.ModalStack[0].Navigation;
				}
			}
		}

		protected virtual Task BackButtonTappedInternal()
		{
			return SubmitClaimNavigation.PopAsync();
		}

		protected abstract Task NextButtonTappedInternal();

		public bool BackButtonEnabled
		{
			get { return _BackButtonEnabled; }
			set { SetProperty(ref _BackButtonEnabled, value); }
		}

		public bool NextButtonEnabled
		{
			get { return _NextButtonEnabled; }
			// ChangeCanExecute is raised so that controls bound to NextTappedCommand re-read its
			// enabled state after each change.
			set { SetProperty(ref _NextButtonEnabled, value); _NextTappedCommand?.ChangeCanExecute(); }
		}

		public Command BackTappedCommand => _BackTappedCommand ?? (_BackTappedCommand = new Command(async () =>
		{
			TrackUserInteractionEvent(nameof(BackTappedCommand));
			if (IsNotBusy)
			{
				// At the flow's first page there is nothing to pop, so the modal is dismissed
				// instead; with no modal, Back does nothing.
				if (SubmitClaimNavigation.NavigationStack.Count == 1)
				{
					if (Navigation.ModalStack.Count != 0)
					{
						await Navigation.PopModalAsync();
					}
				}
				else
				{
						await BackButtonTappedInternal();
				}
				}
			}, () => BackButtonEnabled));

		public Command NextTappedCommand => _NextTappedCommand ?? (_NextTappedCommand = new Command(async () =>
		{
			TrackUserInteractionEvent(nameof(NextTappedCommand));
		
			await NextButtonTappedInternal();
		}, () => NextButtonEnabled));

		public Command CancelTappedCommand => _CancelTappedCommand ?? (_CancelTappedCommand = new Command(async () =>
		{
			TrackUserInteractionEvent(nameof(CancelTappedCommand));
			if (IsNotBusy)
			{
				if (await DisplayYesNo(StringResources.GetCommonField("informationTitle"),
					StringResources.GetCommonLoadingMessage("exitSubmitClaim")))
				{
					// Pops to the root without animation first, then closes the modal if one is
					// open.
					await SubmitClaimNavigation.PopToRootAsync(false);

					if (Navigation.ModalStack.Count != 0)
					{
						await Navigation.PopModalAsync();
					}
				}
			}
		}));
		
		/// <summary>
		/// An existing receipt list is kept as it is, so receipts added earlier stay when the user
		/// returns to the upload page.
		/// </summary>
		internal Task ShowUploadReceipts()
		{
            if (SubmitNewClaimState.Receipts == null)
            {
                SubmitNewClaimState.Receipts = new System.Collections.Generic.List<ClaimReceiptItemObservable>();
            }

            SubmitNewClaimState.SubmissionType = SubmissionType.Upload;
            return SubmitClaimNavigation.PushAsync(new ImageUploadView());
		}
	}
}
