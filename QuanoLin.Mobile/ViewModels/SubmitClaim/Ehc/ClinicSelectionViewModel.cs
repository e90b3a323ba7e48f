/*
 * Lets the user add a new clinic or edit a listed one by pushing an AddClinicView. Its callbacks
 * update the clinic groups and then pop back.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
	public class ClinicSelectionViewModel : SelectionViewModel<ClinicSelectionViewResources>
	{
		protected override Task EditTappedInternal(ClinicObservable clinic)
			=> SubmitClaimNavigation.PushAsync(new AddClinicView(clinic.Clinic, async newClinic =>
			 {
				 // An edited clinic stays in the group it came from, chosen by IsNew. Removing and
				 // reinserting it at the same index keeps its position while the collection
				 // reports the change.
				 var coll = clinic.IsNew ? NewClinicGroup : PreviousClinicGroup;
				 int index = coll.IndexOf(clinic);
				 coll.RemoveAt(index);
				 clinic.Clinic = newClinic;
				 coll.Insert(index, clinic);
				 await SubmitClaimNavigation.PopAsync();
			 }, async () =>
			 {
				 await SubmitClaimNavigation.PopAsync();
			 }));

		protected override void LoadFromStateInternal()
		{
		}

		protected override Task AddTappedInternal()
			=> SubmitClaimNavigation.PushAsync(new AddClinicView(async clinic =>
			{
				// Clinics added here are marked new, so a later edit looks them up in
				// NewClinicGroup.
				ShowNewClinic(new ClinicObservable(clinic) { IsNew = true, IsDeletable = true, IsEditable = true });
				await SubmitClaimNavigation.PopAsync();
			}, async () =>
			{
				await SubmitClaimNavigation.PopAsync();
			}));
	}
}
