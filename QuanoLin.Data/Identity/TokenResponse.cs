/*
 * Carries a token reply whose snake_case property names bind by name to same-named JSON fields.
 */
namespace SymeFen.Identity
{
    public class TokenResponse
    {
        public string access_token { get; set; }
        public double expires_in { get; set; }
        public string token_type { get; set; }
    }
}
