/*
 * Event that adds a single UserId to the EventBase members.
 */
using Solvemex.MS.Common.Abstractions;

namespace Solvemex.MS.Common.Common.Events
{
    public class UpdateEmailVerifiedByUserIdEvent : EventBase
    {
        public int UserId { get; set; }
    }
}
