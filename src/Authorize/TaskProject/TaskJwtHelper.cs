/*
 * Issues and reads access tokens for the Task product. GenerateAccessToken signs a token with
 * HMAC-SHA256 using JwtHelper's key and jti claim, then adds user, organization, company, role and
 * claim fields. GetAccessPayload strips any bearer prefix, validates through
 * JwtHelper.GetPrincipalAndPayload and deserializes the payload. IsValidToken then rejects the
 * payload unless its eProductType equals this class's ProductType.
 */
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.TaskProject
{
    public class TaskJwtHelper
    {
        /// <summary>
        /// Stamped into every generated token and compared on read, so a token issued by another
        /// product helper with the same key is still rejected here.
        /// </summary>
        static readonly eProductType ProductType = eProductType.Task;

        public static string GenerateAccessToken(int UserId, DateTime ExpireTime, int OrganizationId, int CompanyId, List<int> AllowedCompany, int UserRole, List<int> Claims, string SecretKey, string Issuer, string Audience)
        {

            var jwtSecurityToken = new JwtSecurityToken(
                Issuer,
                Audience,
                JwtHelper.GetClaim(),
                DateTime.UtcNow,
                ExpireTime,
                new SigningCredentials(JwtHelper.GetKey(SecretKey), SecurityAlgorithms.HmacSha256));

            jwtSecurityToken.Payload["eProductType"] = (int)ProductType;
            jwtSecurityToken.Payload["userId"] = UserId;
            jwtSecurityToken.Payload["organizationId"] = OrganizationId;
            jwtSecurityToken.Payload["companyId"] = CompanyId;
            // Null lists are written as empty arrays, so the payload always carries these keys.
            jwtSecurityToken.Payload["allowedCompany"] = AllowedCompany ?? new List<int>();
            jwtSecurityToken.Payload["userRole"] = UserRole;
            jwtSecurityToken.Payload["claims"] = Claims ?? [];

            return new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken);
        }

        public static TaskJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
        {
            var (_, jwtSecurityToken) = JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience);

            if (IsValidToken(jwtSecurityToken, out var payload))
                return payload;

            return null;
        }

        public static TaskJwtPayload? GetAccessPayload(JwtSecurityToken? jwtSecurityToken)
        {
            if(jwtSecurityToken is not null)
            {
                // Serializes the payload claims to JSON and deserializes that into TaskJwtPayload;
                // a null token yields null, which IsValidToken treats as invalid.
                return JsonSerializer.Deserialize<TaskJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
            }
            return null;
        }

        public static bool IsValidToken(JwtSecurityToken? jwtSecurityToken, out TaskJwtPayload? payload)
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
    }
}
