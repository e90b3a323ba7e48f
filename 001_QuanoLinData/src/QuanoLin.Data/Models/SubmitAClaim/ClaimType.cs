namespace QuanoLin.Data.Models.SubmitAClaim
{
    public enum ClaimType
    {
        NonCan
    }
}
