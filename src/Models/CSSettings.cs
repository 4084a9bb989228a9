/*
 * Holds one optional string setting named Main.
 */
namespace Solvemex.MS.Common.Models
{
    public class CSSettings
    {
        public string? Main { get; set; }
    }
}
