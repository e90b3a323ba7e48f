/*
 * Three clinic groupings: previous, new and searched clinics.
 */
namespace QuanoLin.Mobile.Models
{
    public enum ClinicObservableGroupedType
    {
        PreviousClinics,
        NewClinics,
        SearchedClinics,
    }
}
