/*
 * Issues and reads HMAC-SHA256 signed JWTs for the DisplaySite product and checks claim-based
 * access. The token carries user, organization, company, year, business type, designation, product
 * id and a claim list. Reading passes the parsed payload through IsValidToken, which deserializes
 * it to DisplayJwtPayload and requires the DisplaySite product type. IsAuthorized then tests that
 * payload against the claims an operation needs.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.Display;

public class DisplayJwtHelper
{
    private static readonly eProductType ProductType = eProductType.DisplaySite;

    public static string GenerateAccessToken(
        int UserId,
        DateTime ExpireTime,
        int OrganizationId,
        int CompanyId,
        int YearId,
        int BusinessType,
        int UserDesignation,
        int ProductId,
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
        token.Payload["claims"] = Claims ?? new List<int>();
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public static DisplayJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
    {
        // A token that parses but carries another product type yields null here, although
        // IsValidToken itself still fills its out payload.
        if (IsValidToken(JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience).Item2,
            out DisplayJwtPayload? payload))
            return payload;
        return null;
    }

    public static DisplayJwtPayload? GetAccessPayload(JwtSecurityToken jwtSecurityToken)
    {
        return jwtSecurityToken == null
            ? null
            : JsonSerializer.Deserialize<DisplayJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
    }

    public static bool IsValidToken(JwtSecurityToken jwtSecurityToken, out DisplayJwtPayload? payload)
    {
        payload = GetAccessPayload(jwtSecurityToken);
        if (payload is null) return false;
        if (payload.eProductType != (int)ProductType) return false;
        return true;
    }

    /// <summary>
    /// Grants access when validClaims is empty; otherwise it grants access when any one listed
    /// claim is in payload.Claims. For example, validClaims {3, 7} with Claims {7} returns true on
    /// the second pass, and a null Claims list denies every non-empty request.
    /// </summary>
    public static bool IsAuthorized(DisplayJwtPayload payload, int[] validClaims)
    {
        if (validClaims.Length == 0) return true;
        foreach (int claim in validClaims)
        {
            if (payload.Claims is not null && payload.Claims.Contains(claim)) return true;
        }
        return false;
    }
}
