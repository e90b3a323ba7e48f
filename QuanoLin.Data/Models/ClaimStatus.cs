/*
 * Lists claim outcomes; members take the implicit values 0 through 5 in declaration order.
 */
namespace QuanoLin.Data.Models
{
    public enum ClaimStatus
    {
        Approved,
        Rejected,
        Reversed,
        Pending,
        Unknown,
        Closed
    }
}
