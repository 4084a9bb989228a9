/*
 * Issues and reads HMAC-SHA256 signed JWTs for the Biometric product. GenerateAccessToken builds
 * the token from JwtHelper's claims and key. It then stamps the product type, user, organization,
 * company, role and claim list into the payload. Reading goes from the token string through
 * JwtHelper parsing into IsValidToken, which turns the payload into a BiometricJwtPayload and
 * rejects any token whose eProductType is not Biometric.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.Biometric;

public class BiometricJwtHelper
{
    private static readonly eProductType ProductType = eProductType.Biometric;

    public static string GenerateAccessToken(
        int UserId,
        DateTime ExpireTime,
        int OrganizationId,
        int CompanyId,
        int UserRole,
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
        // Stamping the product type lets IsValidToken in this class refuse tokens that carry
        // another product's eProductType value.
        token.Payload["eProductType"] = (int)ProductType;
        token.Payload["userId"] = UserId;
        token.Payload["organizationId"] = OrganizationId;
        token.Payload["companyId"] = CompanyId;
        token.Payload["userRole"] = UserRole;
        // A null list is written as an empty array, so readers see an empty claims entry rather
        // than null.
        token.Payload["claims"] = Claims ?? new List<int>();
        return new JwtSecurityTokenHandler().WriteToken(token);
    }

    public static BiometricJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
    {
        if (IsValidToken(JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience).Item2,
            out BiometricJwtPayload? payload))
            return payload;
        return null;
    }

    public static BiometricJwtPayload? GetAccessPayload(JwtSecurityToken jwtSecurityToken)
    {
        return jwtSecurityToken == null
            ? null
            : JsonSerializer.Deserialize<BiometricJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
    }

    public static bool IsValidToken(JwtSecurityToken jwtSecurityToken, out BiometricJwtPayload? payload)
    {
        payload = GetAccessPayload(jwtSecurityToken);
        if (payload is null) return false;
        if (payload.eProductType != (int)ProductType) return false;
        return true;
    }
}
