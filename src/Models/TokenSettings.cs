/*
 * Token settings: audience, issuer, secret key and lifetime in minutes, which is 0 unless set.
 */
namespace Solvemex.MS.Common.Models
{
    public class TokenSettings
    {
        public string? Audience { get; set; }
        public string? Issuer { get; set; }
        public string? SecretKey { get; set; }
        public int TokenExpireInMinutes { get; set; }
    }
}
