/*
 * Holds the list of annual pension statements for display and opens a tapped statement in the
 * device browser. The constructor leaves the list null, so it has to be assigned from outside.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using System;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class PensionStatementsViewModel : ViewModel<PensionStatementsViewResources>
    {
        public PensionStatementsViewModel()
        {

        }

        #region Properties

		BatchableObservableCollection<AnnualStatementObservable> _Statements;
		public BatchableObservableCollection<AnnualStatementObservable> Statements
		{
			get { return _Statements; }
			set { SetProperty(ref _Statements, value); }
		}

		Command<AnnualStatementObservable> _ItemTappedCommand;
		public Command<AnnualStatementObservable> ItemTappedCommand
		{
			get
			{
				return _ItemTappedCommand ??
				       (_ItemTappedCommand = new Command<AnnualStatementObservable>(
				           (Item) =>
				           {
				               TrackUserInteractionEvent("ItemTappedCommand");
				               // The statement's Url is appended to a fixed base address, so Url
				               // is treated as a path relative to that base.
				               Device.OpenUri(new Uri("https://api.benefits.example" + Item.AnnualStatement.Url));
				           }));
			}
		}
		#endregion
    }
}
