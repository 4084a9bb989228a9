/*
 * Font weight choice: Normal is 1 and Bold is 2, so 0 names no member.
 */
namespace Solvemex.MS.Common.Enums;

public enum eFontStyle
{
    Normal = 1,
    Bold = 2
}
