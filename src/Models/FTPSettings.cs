/*
 * FTP host address, credentials and a download URL, all optional strings.
 */
namespace Solvemex.MS.Common.Models
{
    public class FTPSettings
    {
        public string? Host { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }
        public string? DownloadURL { get; set; }
    }
}
