/*
 * Record status values from 1 to 3, with Delete as 3; the default 0 names no status.
 */
namespace Solvemex.MS.Common.Enums;
public enum eStatus
{
    Active = 1,
    Deactive = 2,
    Delete = 3
}
