/*
 * Issues and reads tokens for the UserAccount product: a full access token and a minimal refresh
 * token. Both are signed with HMAC-SHA256 using JwtHelper's key and carry its jti claim.
 * GetAccessPayload and GetRefreshPayload strip any bearer prefix and validate through
 * JwtHelper.GetPrincipalAndPayload before deserializing the payload JSON. Only the access path
 * adds the product-type check in IsValidToken. UserAccountJwtPayload and UserProductDto hold the
 * JSON names that GenerateAccessToken writes, so renaming a payload key needs the matching
 * attribute changed too.
 */
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text.Json;
using System.Text.Json.Serialization;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.UserAccount
{
    public class UserAccountJwtHelper
    {
        static readonly eProductType ProductType = eProductType.UserAccount;
        public static string GenerateAccessToken(int UserId, DateTime ExpireTime, int OrganizationId, int CompanyId, int YearId, int BusinessType, int UserDesignation, List<UserProductDto> lstUserProduct, List<int> lstAllowDesignation, List<int> lstAllowDepartment, List<int> Claims, string SecretKey, string Issuer, string Audience)
        {

            List<Claim> claims = JwtHelper.GetClaim();

            // The claim's value type is "JSON", so the payload holds the product list as
            // structured JSON rather than a quoted string. That is what lets it deserialize back
            // into lstUserProduct as a list.
            claims.Add(new Claim("lstUserProduct", JsonSerializer.Serialize(lstUserProduct), "JSON"));

            var jwtSecurityToken = new JwtSecurityToken(
                Issuer,
                Audience,
                claims,
                DateTime.UtcNow,
                ExpireTime,
                new SigningCredentials(JwtHelper.GetKey(SecretKey), SecurityAlgorithms.HmacSha256));

            jwtSecurityToken.Payload["eProductType"] = (int)ProductType;
            jwtSecurityToken.Payload["userId"] = UserId;
            jwtSecurityToken.Payload["organizationId"] = OrganizationId;
            jwtSecurityToken.Payload["companyId"] = CompanyId;
            jwtSecurityToken.Payload["yearId"] = YearId;
            jwtSecurityToken.Payload["eBusinessType"] = BusinessType;
            jwtSecurityToken.Payload["eUserDesignation"] = UserDesignation;
            // Null lists become empty arrays; each payload key matches a JsonPropertyName
            // attribute on UserAccountJwtPayload.
            jwtSecurityToken.Payload["lstAllowDesignation"] = lstAllowDesignation ?? [];
            jwtSecurityToken.Payload["lstAllowDepartment"] = lstAllowDepartment ?? [];
            jwtSecurityToken.Payload["claims"] = Claims ?? [];

            return new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken);
        }

        public static string GenerateRefreshToken(int UserId, DateTime ExpireTime, string SecretKey, string Issuer, string Audience)
        {

            // The refresh token carries only jti, issuer, audience, nbf, exp and userId, with no
            // eProductType or claims.
            var jwtSecurityToken = new JwtSecurityToken(
              Issuer,
              Audience,
              claims: JwtHelper.GetClaim(),
              DateTime.UtcNow,
              ExpireTime,
              new SigningCredentials(JwtHelper.GetKey(SecretKey), SecurityAlgorithms.HmacSha256));

            jwtSecurityToken.Payload["userId"] = UserId;

            return new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken);
        }

        public static UserAccountJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
        {
            var (_, jwtSecurityToken) = JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience);

            if (IsValidToken(jwtSecurityToken, out var payload))
                return payload;

            return null;
        }
        public static UserAccountJwtPayload? GetAccessPayload(JwtSecurityToken jwtSecurityToken)
        {
            if(jwtSecurityToken is not null)
            {
                return JsonSerializer.Deserialize<UserAccountJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
            }
            return null;
        }
        /// <summary>
        /// Validates signature, issuer, audience and expiry but skips the product check. Any token
        /// that passes JwtHelper validation with this key is deserialized; a failed validation
        /// returns null.
        /// </summary>
        public static UserAccountJwtRefreshPayload? GetRefreshPayload(string token, string SecretKey, string Issuer, string Audience)
        {
            var (_, jwtSecurityToken) = JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience);

            return jwtSecurityToken == null ? null : JsonSerializer.Deserialize<UserAccountJwtRefreshPayload>(jwtSecurityToken.Payload.SerializeToJson());
        }

        public static bool IsValidToken(JwtSecurityToken? jwtSecurityToken, out UserAccountJwtPayload? payload)
        {
            payload = GetAccessPayload(jwtSecurityToken);

            if (payload == null)
            {
                return false;
            }

            if (payload.eProductType != (int)ProductType)
            {
                return false;
            }

            return true;
        }

        public static bool IsAuthorized(UserAccountJwtPayload? payload, int[] validClaims)
        {
            if (validClaims.Length == 0)
            {
                return true;
            }
            foreach (int neededClaim in validClaims)
            {
                // A null claim list fails every requirement, while an empty requirement list
                // passes before the list is read.
                if (payload.Claims != null && payload.Claims.Contains(neededClaim))
                    return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Deserialization target for access token payloads. Keys missing from the JSON leave the
    /// property defaults, so a token without eProductType reads as 0.
    /// </summary>
    public class UserAccountJwtPayload
    {
        [JsonPropertyName("jti")]
        public string? Jti { get; set; }

        [JsonPropertyName("eProductType")]
        public int eProductType { get; set; }

        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [JsonPropertyName("organizationId")]
        public int OrganizationId { get; set; }

        [JsonPropertyName("companyId")]
        public int CompanyId { get; set; }

        [JsonPropertyName("yearId")]
        public int YearId { get; set; }

        [JsonPropertyName("eBusinessType")]
        public int eBusinessType { get; set; }

        [JsonPropertyName("eUserDesignation")]
        public int eUserDesignation { get; set; }

        [JsonPropertyName("lstUserProduct")]
        public List<UserProductDto> lstUserProduct { get; set; }

        [JsonPropertyName("lstAllowDesignation")]
        public List<int> lstAllowDesignation { get; set; }

        [JsonPropertyName("lstAllowDepartment")]
        public List<int> lstAllowDepartment { get; set; }

        [JsonPropertyName("claims")]
        public List<int>? Claims { get; set; }

        /// <summary>
        /// nbf and exp are JWT NumericDate values: seconds since the Unix epoch, as
        /// JwtSecurityToken writes them.
        /// </summary>
        [JsonPropertyName("nbf")]
        public long? NotBefore { get; set; }

        [JsonPropertyName("exp")]
        public long? Expiry { get; set; }

        [JsonPropertyName("iss")]
        public string? Issuer { get; set; }
}

/// <summary>
/// Element shape of lstUserProduct. It is serialized with these property names when the token is
/// generated and read back with the same names.
/// </summary>
public class UserProductDto
{
    [JsonPropertyName("eProductType")]
    public int eProductType { get; set; }

    [JsonPropertyName("ProductId")]
    public int ProductId { get; set; }

    [JsonPropertyName("ProductName")]
    public string ProductName { get; set; }
}
}
