/*
 * Each event instance gets a fresh GUID string id and a fixed UTC creation time.
 */
namespace Solvemex.MS.Common.Abstractions;

public class EventBase
{
    public string EventId { get; set; } = Guid.NewGuid().ToString();
    public DateTime EventDateTime { get; } = DateTime.UtcNow;
}
