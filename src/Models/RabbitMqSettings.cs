/*
 * RabbitMQ host URL and login credentials, each optional.
 */
namespace Solvemex.MS.Common.Models
{
    public class RabbitMqSettings
    {
        public string? HostUrl { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }
    }
}
