/*
 * Horizontal alignment options, numbered from 1, so the default 0 names no member.
 */
namespace Solvemex.MS.Common.Enums;

public enum eHorizontalAlign
{
    Left = 1,
    Center = 2,
    Right = 3
}
