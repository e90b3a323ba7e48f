/*
 * Tracks receipt claim progress from New (1) to Completed (3); the default zero has no name.
 */
namespace QuanoLin.Data.Models
{
    public enum ReceiptClaimStatus
    {
        New = 1,
        InProgress = 2,
        Completed = 3
    }
}
