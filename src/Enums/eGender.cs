/*
 * Gender values 1 and 2; the default 0 matches no member.
 */
namespace Solvemex.MS.Common.Enums;

public enum eGender
{
    Male = 1,
    Female = 2
}
