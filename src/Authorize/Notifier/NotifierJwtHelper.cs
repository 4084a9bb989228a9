/*
 * Issues and reads HMAC-SHA256 signed JWTs for the Notifier product and checks claim-based access.
 * Besides user, organization, company, year, business type, designation and product id, the
 * payload carries allowed-designation, allowed-department and claim lists. Reading goes through
 * JwtHelper parsing and IsValidToken, which deserializes to NotifierJwtPayload and requires the
 * Notifier product type. IsAuthorized then matches that payload's claims against what an operation
 * needs.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.Notifier;

public class NotifierJwtHelper
{
    private static readonly eProductType ProductType = eProductType.Notifier;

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
        // Each list falls back to an empty one, so its payload entry is an empty array rather than
        // null.
        token.Payload["lstAllowDesignation"] = lstAllowDesignation ?? new List<int>();
        token.Payload["lstAllowDepartment"] = lstAllowDepartment ?? new List<int>();
        token.Payload["claims"] = Claims ?? new List<int>();
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public static NotifierJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
    {
        if (IsValidToken(JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience).Item2,
            out NotifierJwtPayload? payload))
            return payload;
        return null;
    }

    public static NotifierJwtPayload? GetAccessPayload(JwtSecurityToken jwtSecurityToken)
    {
        return jwtSecurityToken == null
            ? null
            : JsonSerializer.Deserialize<NotifierJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
    }

    public static bool IsValidToken(JwtSecurityToken jwtSecurityToken, out NotifierJwtPayload? payload)
    {
        payload = GetAccessPayload(jwtSecurityToken);
        if (payload is null) return false;
        if (payload.eProductType != (int)ProductType) return false;
        return true;
    }

    /// <summary>
    /// An empty validClaims grants access; otherwise the first claim found in payload.Claims grants
    /// it. For example, {2, 5} against {5} is true, and {2} against {5} is false.
    /// </summary>
    public static bool IsAuthorized(NotifierJwtPayload payload, int[] validClaims)
    {
        if (validClaims.Length == 0) return true;
        foreach (int claim in validClaims)
        {
            // payload.Claims is read without a null test, so it must be non-null whenever
            // validClaims is non-empty.
            if (payload.Claims.Contains(claim)) return true;
        }
        return false;
    }
}
