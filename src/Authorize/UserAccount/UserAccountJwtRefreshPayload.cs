/*
 * Holds the few claims of a user-account refresh token: its ID, the user, and nbf, exp and iss.
 * The tests expect a freshly issued one to carry a jti.
 */
using System.Text.Json.Serialization;

namespace Solvemex.MS.Common.Authorize.UserAccount;

public class UserAccountJwtRefreshPayload
{
    [JsonPropertyName("jti")] public string? Jti { get;set; }
    [JsonPropertyName("userId")] public int UserId { get;set; }
    [JsonPropertyName("nbf")] public long? NotBefore { get; set; }
    [JsonPropertyName("exp")] public long? Expiry { get; set; }
    [JsonPropertyName("iss")] public string? Issuer { get;set; }
}
