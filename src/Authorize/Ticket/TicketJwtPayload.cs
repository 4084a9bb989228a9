/*
 * Holds the JSON claims of a ticket access token: user, organization, company, one product, a role
 * and permission codes defaulting to an empty list.
 */
using System.Text.Json.Serialization;

namespace Solvemex.MS.Common.Authorize.Ticket;

public class TicketJwtPayload
{
    [JsonPropertyName("jti")] public string? Jti { get;set; }
    [JsonPropertyName("eProductType")] public int eProductType { get;set; }
    [JsonPropertyName("userId")] public int UserId { get;set; }
    [JsonPropertyName("organizationId")] public int OrganizationId { get;set; }
    [JsonPropertyName("companyId")] public int CompanyId { get;set; }
    [JsonPropertyName("productId")] public int ProductId { get;set; }
    [JsonPropertyName("userRole")] public int UserRole { get;set; }
    [JsonPropertyName("claims")] public List<int> Claims { get;set; } = [];
    [JsonPropertyName("nbf")] public long? NotBefore { get; set; }
    [JsonPropertyName("exp")] public long? Expiry { get; set; }
    [JsonPropertyName("iss")] public string? Issuer { get;set; }
}
