/*
 * Member roles within a project, with display text kept in Description attributes.
 */
using System.ComponentModel;

namespace Solvemex.MS.Common.Enums;

public enum eMemberRole
{
    [Description("Member")]
    Member = 1,
    [Description("Project Manager")]
    ProjectManager = 2
}
