/*
 * Sort order: ascending is 1 and descending is 2, so the default 0 names neither.
 */
namespace Solvemex.MS.Common.Enums;

public enum eSortDirection
{
    Asc = 1,
    Desc = 2
}
