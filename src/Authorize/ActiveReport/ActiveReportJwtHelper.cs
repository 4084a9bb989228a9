/*
 * Issues and reads HMAC-SHA256 JWTs for the ActiveReport product. GenerateAccessToken signs a
 * token whose payload carries the product type plus user, organization, company and role ids.
 * GetAccessPayload turns a token back into an ActiveReportJwtPayload, and IsValidToken accepts it
 * only if that payload exists and names the ActiveReport product type. The string overload of
 * GetAccessPayload first has JwtHelper resolve the token against the key, issuer and audience,
 * then runs the same check.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.ActiveReport;

public class ActiveReportJwtHelper
{
    /// <summary>
    /// Stamped into every token this class issues and required by IsValidToken.
    /// </summary>
    static readonly eProductType ProductType = eProductType.ActiveReport;
    public static string GenerateAccessToken(
        int UserId,
        int OrganizationId,
        int CompanyId,
        int UserRole,
        DateTime ExpireTime,
        string SecretKey,
        string Issuer,
        string Audience)
    {
        // Claims come from JwtHelper.GetClaim, and the token is valid from now until the
        // caller-supplied ExpireTime.
        var jwtSecurityToken = new JwtSecurityToken(Issuer, Audience,
            claims: JwtHelper.GetClaim(),
            notBefore: DateTime.UtcNow,
            expires: ExpireTime,
            signingCredentials: new SigningCredentials(JwtHelper.GetKey(SecretKey),
                SecurityAlgorithms.HmacSha256));

        // These keys match the JsonPropertyName names on ActiveReportJwtPayload, so
        // GetAccessPayload can read them back; renaming only one side breaks that round trip. The
        // product type is written as its int value, 6.
        jwtSecurityToken.Payload["eProductType"] = (int)ProductType;
        jwtSecurityToken.Payload["userId"] = UserId;
        jwtSecurityToken.Payload["organizationId"] = OrganizationId;
        jwtSecurityToken.Payload["companyId"] = CompanyId;
        jwtSecurityToken.Payload["userRole"] = UserRole;


        return new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken);
    }

    /// <summary>
    /// Returns null when the resolved token is null or is not an ActiveReport token.
    /// </summary>
    public static ActiveReportJwtPayload GetAccessPayload(string token, string SecretKey, string Issuer,
        string Audience)
    {
        var (_, jwtSecurityToken) =
            JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience);

        if (IsValidToken(jwtSecurityToken, out var jwtPayload))
        {
            return jwtPayload;
        }

        return null;
    }

    public static ActiveReportJwtPayload GetAccessPayload(JwtSecurityToken? jwtSecurityToken)
    {
        if (jwtSecurityToken != null)
        {
            // Round-trips the payload through JSON, so claims absent from the token keep their
            // defaults; a token with no eProductType claim gets 0 and then fails IsValidToken.
            return JsonSerializer.Deserialize<ActiveReportJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
        }

        return null;
    }

    public static bool IsValidToken(JwtSecurityToken? jwtSecurityToken, out ActiveReportJwtPayload payload)
    {
        payload = GetAccessPayload(jwtSecurityToken);

        if (payload == null)
        {
            return false;
        }

        // Only presence and product type are checked here; a token stamped with eProductType 2,
        // for example, fails.
        if (payload.eProductType != (int)ProductType)
        {
            return false;
        }

        return true;
    }
}
