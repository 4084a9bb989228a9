/*
 * Summary calculations for report fields; None is 0, so the default value means no summary.
 */
namespace Solvemex.MS.Common.Enums;

public enum eSummaryOperation
{
    None = 0,
    Sum = 1,
    Avg = 2,
    Count = 3,
    Min = 4,
    Max = 5,
}
