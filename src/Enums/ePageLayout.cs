/*
 * Page orientation choices numbered 1 and 2; the default 0 names neither.
 */
namespace Solvemex.MS.Common.Enums;

public enum ePageLayout
{
    Portrait = 1,
    Landscape = 2
}
