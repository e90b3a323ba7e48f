/*
 * Extends Person with MartialStatus, a Spouse person and a union Membership.
 */
namespace QuanoLin.Data.Models.Pension
{
    public class Member : Person
    {
        public string MartialStatus { get; set; }

        public Person Spouse { get; set; }

        public Membership UnionMembership { get; set; }
    }
}
