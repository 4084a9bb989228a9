/*
 * Separates regular report fields from temporary ones; values start at 1.
 */
namespace Solvemex.MS.Common.Enums;

public enum eReportFieldType
{
    RegularField = 1,
    TemporaryField = 2
}
