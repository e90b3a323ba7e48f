/*
 * Lists the member's dependents and lets the user set, replace or remove each one's profile
 * picture. The constructor copies the dependents from the shared application state into an
 * observable collection. The tap command is bound per item and receives the tapped dependent as
 * its parameter. Every image change goes through the application state, keyed by the dependent's
 * id as a string. Each change is followed by a call that makes that dependent reload its picture,
 * so the list shows the new state.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using System;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using System.IO;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Xamarin.Essentials;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class DependentsViewModel : ViewModel<DependentsViewResources>
    {
        public DependentsViewModel()
        {
            LoadDependents();
        }

        BatchableObservableCollection<DependentObservable> _dependents;
        public BatchableObservableCollection<DependentObservable> Dependents
        {
            get { return _dependents; }
            set { SetProperty(ref _dependents, value); }
        }

        /// <summary>
        /// The list is only built here, from the constructor, so later changes to the member
        /// summary are not picked up by this instance.
        /// </summary>
        private void LoadDependents()
        {
            Dependents = ApplicationState.MemberSummary.Dependents.ToObservable(StringResources);
        }

        Command _ProfileImageTappedCommand;
        public Command ProfileImageTappedCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // command instance.
                return _ProfileImageTappedCommand ??
                       (_ProfileImageTappedCommand = new Command<DependentObservable>(
                           async (DependentObservable dependent) => {
                               TrackUserInteractionEvent("ProfileImageTappedCommand");

                               var answer = await DisplayActionSheet(StringResources.GetNonPropertyField("optionsQuestion"),
                                                                     null,
                                                                     new [] { StringResources.GetNonPropertyField("takePictureText"),
                                                                              StringResources.GetNonPropertyField("useExistingPictureText"),
                                                                              StringResources.GetNonPropertyField("deletePictureText")});

                               // The answer is compared by its localized text, so each check must
                               // use the same resource lookup as the sheet's buttons. A null
                               // answer or the cancel text ends the command without changes.
                               if (answer == null || answer.Equals(StringResources.GetCommonField("cancelButton")))
                                   return;
                               
                               if (answer.Equals(StringResources.GetNonPropertyField("takePictureText")))
                               {
                                   // Taking a picture only goes ahead once camera permission is
                                   // granted; otherwise nothing changes.
                                   if (await InitializeCameraPermissionsAsync())
                                   {
                                       // The stream is saved before the using block disposes it. A
                                       // null stream skips both the save and the reload.
                                       using (var stream = await TakePicture())
                                       {
                                           if (stream != null)
                                           {
                                               SaveProfileImage(dependent.Dependent.DepId.ToString(), stream);
                                               dependent.LoadProfileImage();
                                           }
                                       }
                                   }
                               }
                               else if (answer.Equals(StringResources.GetNonPropertyField("useExistingPictureText"))) 
                               {
                                   if (await InitializeStoragePermissionsAsync())
                                   {
                                       using (var stream = await PickFromGallery())
                                       {
                                           if (stream != null)
                                           {
                                               SaveProfileImage(dependent.Dependent.DepId.ToString(), stream);
                                               dependent.LoadProfileImage();
                                           }
                                       }
                                   }
                               }
                               else if (answer.Equals(StringResources.GetNonPropertyField("deletePictureText")))
                               {
                                   // Deleting needs no permission check; the dependent reloads
                                   // afterward so its picture reflects the removal.
                                   DeleteProfileImage(dependent.Dependent.DepId.ToString());
                                   dependent.LoadProfileImage();
                               }

                           }));
            }
        }

        /// <summary>
        /// All three branches store images through this one application-state call, keyed by
        /// dependent id.
        /// </summary>
        private void SaveProfileImage(string dependentID, Stream stream)
        {
            ApplicationState.SaveProfileImage(dependentID, stream);
        }

        private void DeleteProfileImage(string dependentID)
        {
            ApplicationState.DeleteProfileImage(dependentID);
        }

    }
}
