/*
 * Lists Canadian province and territory codes numbered 1 to 13; zero is not a member.
 */
namespace QuanoLin.Data.Models
{
    public enum Province
    {
        AB = 1,
        BC = 2,
        MB = 3,
        NB = 4,
        NL = 5,
        NT = 6,
        NS = 7,
        ON = 8,
        PE = 9,
        QC = 10,
        SK = 11,
        YT = 12,
        NU = 13
    }
}
