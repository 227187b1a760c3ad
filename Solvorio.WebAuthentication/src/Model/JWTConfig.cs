/*
 * Holds the JWT issuer, audience and optional expiry length in days.
 */
namespace Solvorio.WebAuthentication.Model
{
    public class JWTConfig
    {
        public string Issuer { get; set; }
        public string Audience { get; set; }
        public int? ExpireDateByDay { get; set; }
    }
}
