/*
 * Designations with display text in Description attributes; values start at 1.
 */
using System.ComponentModel;

namespace Solvemex.MS.Common.Enums;

public enum eDesignation
{
    [Description("System Admin")]
    SystemAdmin = 1,
    [Description("Member")]
    Member = 2,
}
