/*
 * User designations with display text in Description attributes, numbered 1 to 4.
 */
using System.ComponentModel;

namespace Solvemex.MS.Common.Enums;

public enum eUserDesignation
{
    [Description("System Admin")]
    SystemAdmin = 1,
    [Description("Admin")]
    Admin = 2,
    [Description("Student")]
    Student=3,
    [Description("Member")]
    Member=4
}
