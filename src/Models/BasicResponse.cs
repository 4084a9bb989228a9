/*
 * Minimal outcome result with a success flag and an optional message.
 */
namespace Solvemex.MS.Common.Models
{
    public class BasicResponse
    {
        public bool Success { get; set; }
        public string? Message { get; set; }        
    }
}
