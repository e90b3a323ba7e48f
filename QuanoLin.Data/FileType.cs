/*
 * Lists the kinds of document a file can hold. Each member has an explicit value from 0 to 14, so
 * reordering the members does not change the stored integers.
 */
namespace QuanoLin.Data
{
    public enum FileType
    {
        PriorAuthorizationFile = 0,
        PriorAuthorizationImage = 1,
        BenefitStatement = 2,
        Booklet = 3,
        DrugClaimForm = 4,
        DentalClaimForm = 5,
        EhcClaimForm = 6,
        Other = 7,
        Travel = 8,
        GenericDocuments = 9,
        SpecialEvaluation = 10,
        Receipt = 11,
        Eob = 12,
        AnnualPensionStatement = 13,
        PensionBooklet = 14
    }
}
