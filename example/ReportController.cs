/*
 * Serves two endpoints over the shared token helpers. GET /token signs an ActiveReport access
 * token from the four query values and the AccessToken settings, expiring TokenExpireInMinutes
 * from now. POST /report/settings is guarded by ActiveReportAuthorize; it reads the caller's
 * payload back from the same Authorization header with the same settings, logs who converted how
 * many rows, and maps each posted row to a ReportSetting.
 */
using Microsoft.AspNetCore.Mvc;
using Solvemex.MS.Common.Authorize.ActiveReport;
using Solvemex.MS.Common.Helpers;
using Solvemex.MS.Common.Models.Report;

namespace Solvemex.MS.Common.Example;

[ApiController]
public class ReportController(ILogger<ReportController> logger) : ControllerBase
{
    [HttpGet("/token")]
    public string GetToken(int userId, int organizationId, int companyId, int userRole)
    {
        var settings = AppSettingHelper.GetSettings().AccessToken;
        return ActiveReportJwtHelper.GenerateAccessToken(userId, organizationId, companyId, userRole,
            DateTime.UtcNow.AddMinutes(settings.TokenExpireInMinutes), settings.SecretKey!, settings.Issuer!, settings.Audience!);
    }

    [HttpPost("/report/settings")]
    [ActiveReportAuthorize]
    public List<ReportSetting> ConvertSettings(List<ReportCustomize> rows)
    {
        var settings = AppSettingHelper.GetSettings().AccessToken;
        var payload = ActiveReportJwtHelper.GetAccessPayload(Request.Headers.Authorization.ToString(),
            settings.SecretKey!, settings.Issuer!, settings.Audience!);
        logger.LogInformation("User {UserId} converted {RowCount} report rows", payload.UserId, rows.Count);
        // The row's position in the posted list is passed as its index. The helper tests expect a
        // row's own ColumnSrNo, when set, to replace it: 7 wins over 3.
        return rows.Select((row, index) => ReportHelper.ConvertObject(row, index)).ToList();
    }
}
