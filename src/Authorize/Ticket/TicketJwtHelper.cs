/*
 * Issues and reads access tokens for the Ticket product, in the same way as the other product
 * helpers. GenerateAccessToken signs with HMAC-SHA256 using JwtHelper's key and jti claim, and
 * stamps the Ticket product type plus user, organization, company, product, role and claim fields.
 * GetAccessPayload validates through JwtHelper and deserializes into TicketJwtPayload; it accepts
 * the result only when IsValidToken finds a matching eProductType. IsAuthorized then checks the
 * numeric claim list.
 */
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using Solvemex.MS.Common.Enums;

namespace Solvemex.MS.Common.Authorize.Ticket
{
    public class TicketJwtHelper
    {
        static readonly eProductType ProductType = eProductType.Ticket;
        public static string GenerateAccessToken(int UserId, DateTime ExpireTime, int OrganizationId, int CompanyId, int ProductId, int UserRole, List<int> Claims, string SecretKey, string Issuer, string Audience)
        {

            // nbf is the current UTC time and exp is ExpireTime as given. JwtHelper later rejects
            // the token once exp is not after the current UTC time.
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
            jwtSecurityToken.Payload["productId"] = ProductId;
            jwtSecurityToken.Payload["userRole"] = UserRole;
            // A null claim list becomes an empty array, so IsAuthorized then fails any non-empty
            // requirement.
            jwtSecurityToken.Payload["claims"] = Claims ?? [];

            return new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken);
        }

        public static TicketJwtPayload? GetAccessPayload(string token, string SecretKey, string Issuer, string Audience)
        {
            // A bad signature, issuer, audience or expiry leaves the token null here, and
            // IsValidToken then returns false.
            var (_, jwtSecurityToken) = JwtHelper.GetPrincipalAndPayload(JwtHelper.GetJwtToken(token), SecretKey, Issuer, Audience);

            if (IsValidToken(jwtSecurityToken, out var payload))
                return payload;

            return null;
        }

        public static TicketJwtPayload? GetAccessPayload(JwtSecurityToken? jwtSecurityToken)
        {
            if(jwtSecurityToken is not null)
            {
                return JsonSerializer.Deserialize<TicketJwtPayload>(jwtSecurityToken.Payload.SerializeToJson());
            }
            return null;
        }

        public static bool IsValidToken(JwtSecurityToken? jwtSecurityToken, out TicketJwtPayload? payload)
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

        /// <summary>
        /// One match is enough. With validClaims [4, 9] and payload claims [9], the loop returns
        /// true on 9. An empty requirement list passes without reading the payload.
        /// </summary>
        public static bool IsAuthorized(TicketJwtPayload? payload, int[] validClaims)
        {
            if (validClaims.Length == 0)
            {
                return true;
            }
            foreach (int neededClaim in validClaims)
            {
                if (payload.Claims.Contains(neededClaim))
                    return true;
            }
            return false;
        }
    }
}
