/*
 * Validates and inspects HMAC-signed JWTs for the product-specific helpers. GetJwtToken strips a
 * bearer prefix. GetPrincipalAndPayload checks signature, issuer, audience and expiry, and turns
 * the rejections it catches into a (null, null) pair; the ClaimsPrincipal overloads wrap it.
 * GetClaim and GetKey supply the jti claim and signing key that the generators use, so tokens are
 * signed and checked with the same UTF-8 secret. IsAuthorized checks a principal's numeric claims.
 */
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Solvemex.MS.Common.Helpers;

namespace Solvemex.MS.Common.Authorize
{
    public class JwtHelper
    {
        /// <summary>
        /// The prefix check ignores case, then the first seven characters are cut, which assumes
        /// "Bearer" plus one separator. "Bearer abc" gives "abc"; "Bearer" alone (length 6), null
        /// and empty input come back unchanged.
        /// </summary>
        public static string GetJwtToken(string token)
        {
            if (!string.IsNullOrEmpty(token))
            {
                var searchTerm = "Bearer";
                var hasBearerPrefix = token.ToLower().StartsWith(searchTerm.ToLower());
                if (hasBearerPrefix && token.Length > 7)
                {
                    return token[7..];
                }

                return token;
            }

            return token;
        }

        [Obsolete]
        internal static (ClaimsPrincipal?, JwtSecurityToken?) ClaimsPrincipal(string token)
        {
            var setting = AppSettingHelper.GetSettings();
            return GetPrincipalAndPayload(token, setting.AccessToken.SecretKey, setting.AccessToken.Issuer, setting.AccessToken.Audience);
        }

        /// <summary>
        /// Returns (null, null) unless validation produced a principal whose identity is
        /// authenticated, so callers can test either element for null.
        /// </summary>
        public static (ClaimsPrincipal? claimsPrincipal, JwtSecurityToken? jwtSecurityToken) ClaimsPrincipal(string token, string SecretKey, string Issuer, string Audience)
        {
            var (claimsPrincipal, tokenPayload) = GetPrincipalAndPayload(token, SecretKey, Issuer, Audience);

            if (claimsPrincipal != null && claimsPrincipal.Identity != null && claimsPrincipal.Identity.IsAuthenticated)
                return (claimsPrincipal, tokenPayload);

            return (null, null);
        }

        /// <summary>
        /// One match is enough. With validClaimsList [3, 5], a principal holding a "claims" claim
        /// whose value is "5" passes. An empty list passes without reading the principal. Values
        /// are compared as the integers' string forms.
        /// </summary>
        public static bool IsAuthorized(ClaimsPrincipal claimsPrincipal, int[] validClaimsList, string ClaimTitle = "claims")
        {
            if (validClaimsList.Length == 0)
            {
                return true;
            }
            foreach (int neededClaim in validClaimsList)
            {
                var claim = claimsPrincipal.Claims.FirstOrDefault(c => c.Type.Equals(ClaimTitle) && c.Value.Equals(neededClaim.ToString()));

                if (claim is not null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new list holding one jti claim with a fresh GUID, so each token gets a
        /// distinct id and callers may append further claims.
        /// </summary>
        internal static List<Claim> GetClaim()
        {
            List<Claim> claims =
            [
            // Unique ID for this particular token
            new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString())
            ];

            return claims;
        }

        internal static (ClaimsPrincipal?, JwtSecurityToken?) GetPrincipalAndPayload(string token, string SecretKey, string Issuer, string Audience)
        {
            try
            {
                var tokenHandler = new JwtSecurityTokenHandler();

                // Issuer and audience are checked only when the expected value is non-empty. The
                // custom lifetime validator takes the place of the default check; it looks only at
                // expiry and rejects a token that has none or whose expiry is not after the
                // current UTC time.
                var principal = tokenHandler.ValidateToken(token, new TokenValidationParameters()
                {
                    IssuerSigningKey = GetKey(SecretKey),
                    ValidIssuer = Issuer,
                    ValidAudience = Audience,
                    ValidateIssuer = !string.IsNullOrEmpty(Issuer),
                    ValidateAudience = !string.IsNullOrEmpty(Audience),
                    RequireExpirationTime = true,
                    ValidateLifetime = true,
                    LifetimeValidator = (_, expires, _, _) =>
                    expires is not null ? expires > DateTime.UtcNow : false,
                }, out SecurityToken validatedToken);


                return (principal, validatedToken as JwtSecurityToken);
            }
            catch (ArgumentException)
            {
                return (null, null);
            }
            catch (SecurityTokenInvalidLifetimeException)
            {
                return (null, null);
            }
            catch (SecurityTokenSignatureKeyNotFoundException)
            {
                return (null, null);
            }
            catch (SecurityTokenInvalidIssuerException)
            {
                return (null, null);
            }
            catch (SecurityTokenInvalidAudienceException)
            {
                return (null, null);
            }
        }

        internal static SymmetricSecurityKey GetKey(string SecretKey)
        {
            return new SymmetricSecurityKey(Encoding.UTF8.GetBytes(SecretKey));
        }
    }
}
