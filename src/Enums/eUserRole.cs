/*
 * User roles with display text in Description attributes. The numbers have gaps (3, 11, 21), so
 * the values do not form a contiguous range.
 */
using System.ComponentModel;

namespace Solvemex.MS.Common.Enums;

public enum eUserRole
{
    [Description("System Admin")]
    SysAdmin = 1,

    [Description("Admin")]
    Admin = 2,

    [Description("Normal User")]
    NormalUser = 3,

    [Description("End User")]
    EndUser = 11,

    [Description("System User")]
    SystemUser=21
}
