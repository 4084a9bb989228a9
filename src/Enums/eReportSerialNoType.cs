/*
 * Serial-number modes for report rows, numbered 1 to 4, with None at 1 rather than 0.
 */
namespace Solvemex.MS.Common.Enums;

public enum eReportSerialNoType
{
    None = 1,
    GroupBreak = 2,
    GroupContinueNewPageContinue = 3,
    GroupContinueNewPageBreak = 4,
}
