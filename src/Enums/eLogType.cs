/*
 * Kinds of logged action, from data changes to report generation, numbered 1 to 6.
 */
namespace Solvemex.MS.Common.Enums;

public enum eLogType
{
    Insert = 1,
    Update = 2,
    Delete = 3,
    Log = 4,
    Deactive=5,
    ReportGenerate=6
}
