/*
 * Serializable response envelope with a message, an error list and an HTTP status, all under
 * camelCase JSON names; the status stays HttpStatusCode.Unused until a caller sets it.
 */
using System.Net;
using System.Text.Json.Serialization;

namespace Solvemex.MS.Common.Abstractions;

public class ApiResponseBase
{
    [JsonPropertyName("responseMessage")]
    public string? ResponseMessage { get; set; }
    [JsonPropertyName("errors")]
    public List<string>? Errors { get; set; }
    [JsonPropertyName("statusCode")]
    public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.Unused;

}
