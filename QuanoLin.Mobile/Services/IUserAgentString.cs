/*
 * Contract with one method returning a user agent string.
 */
namespace QuanoLin.Mobile.Services
{
    public interface IUserAgentString
    {
        string Get();
    }
}
