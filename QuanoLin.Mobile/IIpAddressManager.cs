/*
 * Contract with one method returning an IP address as text.
 */
namespace QuanoLin.Mobile
{
    public interface IIpAddressManager
    {
        string GetIpAddress();
    }
}
