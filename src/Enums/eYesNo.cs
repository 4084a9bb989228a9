/*
 * Yes/No choice stored as 1 and 2, so the default 0 means neither.
 */
namespace Solvemex.MS.Common.Enums;

public enum eYesNo
{
    Yes = 1,
    No = 2
}
