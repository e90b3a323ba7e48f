/*
 * Wraps a pension annual statement for display, copying its file reference into a settable link
 * property when constructed. The statement text starts empty and is filled in by callers. Both
 * setters go through the base SetProperty.
 */
using QuanoLin.Data.Models.Pension;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class AnnualStatementObservable : ObservableObject
    {
        private string _PensionStatementText = "";
        private string _StatementFileLink = "";
        public AnnualStatementObservable(AnnualStatement annualStatement)
        {
            StatementFileLink = annualStatement.File;
            AnnualStatement = annualStatement;
        }

        public AnnualStatement AnnualStatement { get; }

        public string PensionStatementText
        {
            get { return _PensionStatementText; }
            set { SetProperty(ref _PensionStatementText, value); }
        }

        public string StatementFileLink
        {
            get { return _StatementFileLink; }
            set { SetProperty(ref _StatementFileLink, value); }
        }
    }
}
