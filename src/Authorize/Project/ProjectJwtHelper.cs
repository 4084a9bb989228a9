/*
 * Issues and reads HMAC-SHA256 signed JWTs for the Project product. The payload carries the same
 * fields as the Notifier token: user, organization, company, year, business type, designation,
 * product id, and the allowed-designation, allowed-department and claim lists. Unlike the Notifier
 * class, this one has no IsAuthorized. Reading passes the token through JwtHelper parsing and
 * IsValidToken, which deserializes it to ProjectJwtPayload and requires the Project product type.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.Project;

public class ProjectJwtHelper
{
    private static readonly eProductType ProductType = eProductType.Project;

    public static string GenerateAccessToken(
        int UserId,
        DateTime ExpireTime,
        int OrganizationId,
        int CompanyId,
        int YearId,
        int BusinessType,
        int UserDesignation,
        int ProductId,
        List<int> lstAllowDesignation,
        List<int> lstAllowDepartment,
        List<int> Claims,
        string SecretKey,
        string Issuer,
        string Audience)
    {
        // Not-before is set to the current UTC time; registered claims come from
        // JwtHelper.GetClaim(), and the custom fields below are added to the payload after
        // construction.
        var token = new JwtSecurityToken(
        Issuer,
        Audience,
        JwtHelper.GetClaim(),
        DateTime.UtcNow,
        ExpireTime,
        new SigningCredentials(JwtHelper.GetKey(SecretKey), SecurityAlgorithms.HmacSha256));
        token.Payload["eProductType"] = (int)ProductType;
        token.Payload["userId"] = UserId;
        token.Payload["organizationId"] = OrganizationId;
        token.Payload["companyId"] = CompanyId;
        token.Payload["yearId"] = YearId;
        token.Payload["eBusinessType"] = BusinessType;
        token.Payload["eUserDesignation"] = UserDesignation;
        token.Payload["productId"] = ProductId;
        token.Payload["lstAllowDesignation"] = lstAllowDesignation ?? new List<int>();
        token.Payload["lstAllowDepartment"] = lstAllowDepartment ?? new List<int>();
        token.Payload["claims"] = Claims ?? new List<int>();
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public static ProjectJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
    {
        if (IsValidToken(JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience).Item2,
            out ProjectJwtPayload? payload))
            return payload;
        return null;
    }

    public static ProjectJwtPayload? GetAccessPayload(JwtSecurityToken jwtSecurityToken)
    {
        // A null token gives null; otherwise the payload is round-tripped through JSON into
        // ProjectJwtPayload.
        return jwtSecurityToken == null
            ? null
            : JsonSerializer.Deserialize<ProjectJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
    }

    public static bool IsValidToken(JwtSecurityToken jwtSecurityToken, out ProjectJwtPayload? payload)
    {
        payload = GetAccessPayload(jwtSecurityToken);
        if (payload is null) return false;
        // Rejects a token whose eProductType differs from Project's value, even if it deserialized
        // without error.
        if (payload.eProductType != (int)ProductType) return false;
        return true;
    }
}
