/*
 * Products identified by number, with display names in Description attributes. Numbering starts at
 * 0, so an unset value reads as UserAccount. ActiveReport (6) is the value the ActiveReport tokens
 * carry.
 */
using System.ComponentModel;

namespace Solvemex.MS.Common.Enums;

public enum eProductType
{
    [Description("UserAccount")]
    UserAccount = 0,

    [Description("Task")]
    Task = 1,

    [Description("Ticket")]
    Ticket = 2,

    [Description("Display Site")]
    DisplaySite = 3,

    [Description("Biometric")]
    Biometric = 4,

    [Description("Attendance")]
    Attendance = 5,

    [Description("ActiveReport")]
    ActiveReport = 6,

    [Description("Notifier")]
    Notifier = 7,

    [Description("Drive")]
    Drive = 8,

    [Description("Project")]
    Project = 9
}
