/*
 * Issues and reads HMAC-SHA256 signed JWTs for the Drive product. GenerateAccessToken puts user,
 * organization, company, year, business type, designation and product id into the payload, with no
 * claim list, so this class has no claim check. Reading passes the token through JwtHelper parsing
 * and IsValidToken, which deserializes the payload to DriveJwtPayload and requires the Drive
 * product type.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.Drive;

public class DriveJwtHelper
{
    private static readonly eProductType ProductType = eProductType.Drive;

    public static string GenerateAccessToken(
        int UserId,
        DateTime ExpireTime,
        int OrganizationId,
        int CompanyId,
        int YearId,
        int BusinessType,
        int UserDesignation,
        int ProductId,
        string SecretKey,
        string Issuer,
        string Audience)
    {
        // Not-before is the current UTC time and expiry is ExpireTime as given, so ExpireTime
        // should be a UTC time later than now.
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
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public static DriveJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
    {
        if (IsValidToken(JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience).Item2,
            out DriveJwtPayload? payload))
            return payload;
        return null;
    }

    public static DriveJwtPayload? GetAccessPayload(JwtSecurityToken jwtSecurityToken)
    {
        return jwtSecurityToken == null
            ? null
            : JsonSerializer.Deserialize<DriveJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
    }

    /// <summary>
    /// The out payload is set even when the product check fails, so callers must rely on the return
    /// value, not on payload being non-null.
    /// </summary>
    public static bool IsValidToken(JwtSecurityToken jwtSecurityToken, out DriveJwtPayload? payload)
    {
        payload = GetAccessPayload(jwtSecurityToken);
        if (payload is null) return false;
        if (payload.eProductType != (int)ProductType) return false;
        return true;
    }
}
