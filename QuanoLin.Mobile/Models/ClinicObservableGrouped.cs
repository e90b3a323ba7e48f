/*
 * Groups clinics under a header for a sectioned list. The collection itself holds the clinics, so
 * Clinics returns this and the constructor's AddRange fills the group.
 */
using System.Collections.Generic;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class ClinicObservableGrouped : BatchableObservableCollection<ClinicObservable>
    {
        public ClinicObservableGrouped(IEnumerable<ClinicObservable> items, string headerText)
        {
            HeaderText = headerText;
            Clinics.AddRange(items);
        }

        public string HeaderText { get; set; }
        public ClinicObservableGroupedType Type { get; set; }
        public BatchableObservableCollection<ClinicObservable> Clinics { get => this; }
    }
}
