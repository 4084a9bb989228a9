/*
 * An API key and URLs for account, task, ticket, display, biometric, backup and drive endpoints,
 * all optional strings.
 */
namespace Solvemex.MS.Common.Models
{
    public class MSProjectSettings
    {
        public string? APIKey { get; set; }
        public string? AccountUrl { get; set; }
        public string? TaskUrlBack { get; set; }
        public string? TicketUrlBack { get; set; }
        public string? DisplayUrlBack { get; set; }
        public string? BiometricUrlBack { get; set; }
        public string? BackupUrlBack { get; set; }
        public string? DriveUrlBack { get; set; }
        public string? AccountUrlFront { get; set; }
    }
}
