/*
 * Holds the JSON claims of a drive access token: user, organization, company, year, business type,
 * designation and product, plus the registered ID and time keys.
 */
using System.Text.Json.Serialization;

namespace Solvemex.MS.Common.Authorize.Drive;

public class DriveJwtPayload
{
    [JsonPropertyName("jti")] public string? Jti { get;set; }
    [JsonPropertyName("eProductType")] public int eProductType { get;set; }
    [JsonPropertyName("userId")] public int UserId { get;set; }
    [JsonPropertyName("organizationId")] public int OrganizationId { get;set; }
    [JsonPropertyName("companyId")] public int CompanyId { get;set; }
    [JsonPropertyName("yearId")] public int YearId { get;set; }
    [JsonPropertyName("eBusinessType")] public int eBusinessType { get;set; }
    [JsonPropertyName("eUserDesignation")] public int eUserDesignation { get;set; }
    [JsonPropertyName("productId")] public int ProductId { get;set; }
    /// <summary>
    /// There is no claims key at all, so a drive payload carries no permission codes to check.
    /// </summary>
    [JsonPropertyName("nbf")] public long? NotBefore { get; set; }
    [JsonPropertyName("exp")] public long? Expiry { get; set; }
    [JsonPropertyName("iss")] public string? Issuer { get;set; }
}
