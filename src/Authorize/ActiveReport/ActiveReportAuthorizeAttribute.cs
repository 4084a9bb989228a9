/*
 * Method-level async authorization filter that lets a request through only when its Authorization
 * header yields a JWT that ActiveReportJwtHelper accepts. OnAuthorizationAsync reads the header,
 * extracts the token through JwtHelper and calls AuthenticateJwtToken, which resolves a principal
 * and security token and then checks the token's product type. When a principal comes back, no
 * result is set and the action runs. Otherwise context.Result is set to a JSON ApiResponseBase
 * carrying 401 or 403, which stops the action from running.
 */
using System.Net;
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Threading.Tasks;
using Microsoft.Extensions.Primitives;
using Solvemex.MS.Common.Abstractions;

namespace Solvemex.MS.Common.Authorize.ActiveReport;

[AttributeUsage(AttributeTargets.Method)]
public class ActiveReportAuthorizeAttribute : Attribute, IAsyncAuthorizationFilter
{
    public Task OnAuthorizationAsync(AuthorizationFilterContext context)
    {
        // Request may be null, so token can be null as well as empty; a missing header gives empty
        // StringValues, which the whitespace check below rejects.
        StringValues? token = context.HttpContext.Request?.Headers["Authorization"];
        if (token is not null && !string.IsNullOrWhiteSpace(token.ToString()))
        {
            var jwtToken = JwtHelper.GetJwtToken(token.ToString());
            // The out flags are set by the time this call returns, so both can be read right after
            // it.
            var principal = AuthenticateJwtToken(jwtToken, out bool isAuthenticated, out bool isPermitted).Result;

            // A non-null principal means success: leaving context.Result unset lets the pipeline
            // go on to the action.
            if (principal != null)
            {
                return Task.FromResult(principal);
            }
            
            // Separates a token that authenticated but was not permitted (403 Forbidden) from one
            // that failed authentication (401 Unauthorized).
            if (isAuthenticated)
            {
                ApiResponseBase apiResponse = new ApiResponseBase
                {
                    StatusCode = HttpStatusCode.Forbidden,
                    Errors = new List<string>
                        { "Not Allowed to Perform this Operation" }
                };
                context.Result = new JsonResult(apiResponse)
                {
                    StatusCode = (int)apiResponse.StatusCode
                };
            }
            else
            {
                ApiResponseBase apiResponse = new ApiResponseBase
                {
                    StatusCode = HttpStatusCode.Unauthorized,
                    Errors = new List<string> { "Unauthorized to Perform this Operation" }
                };
                context.Result = new JsonResult(apiResponse)
                {
                    StatusCode = (int)apiResponse.StatusCode
                };
            }

            // The framework acts on context.Result, not on the value in this returned task.
            return Task.FromResult<ClaimsPrincipal>(null);
        }

        // No usable header gets the same 401 body as a token that fails authentication.
        ApiResponseBase response = new ApiResponseBase
        {
            StatusCode = HttpStatusCode.Unauthorized,
            Errors = new List<string> { "Unauthorized to Perform this Operation" }
        };
        context.Result = new JsonResult(response)
        {
            StatusCode = (int)response.StatusCode
        };

        return Task.FromResult<ClaimsPrincipal>(null);
    }

    /// <summary>
    /// Both flags start false and become true only when JwtHelper.ClaimsPrincipal returns both a
    /// principal and a token. isAuthenticated then rests solely on
    /// ActiveReportJwtHelper.IsValidToken, so a token stamped for another product (e.g.
    /// eProductType 2) yields null and ends in a 401.
    /// </summary>
    protected Task<ClaimsPrincipal> AuthenticateJwtToken(string token, out bool isAuthenticated,
        out bool isPermitted)
    {
        isAuthenticated = false;
        isPermitted = false;
        var (principal, jwtSecurityToken) =
            JwtHelper.ClaimsPrincipal(token);

        if (principal != null && jwtSecurityToken != null)
        {
            //Authentication
            isAuthenticated = ActiveReportJwtHelper.IsValidToken(jwtSecurityToken, out _);

            //Authorization
            isPermitted = true;
        }
        

        // Returns the principal only when both flags are true; otherwise a completed task holding
        // null.
        if (isAuthenticated && isPermitted)
        {
            return Task.FromResult(principal);
        }

        return Task.FromResult<ClaimsPrincipal>(null);
    }
}
