/*
 * Gateway URL and credentials, all optional strings.
 */
namespace Solvemex.MS.Common.Models
{
    public class HikGatewaySettings
    {
        public string? GatewayURL { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }
    }
}
