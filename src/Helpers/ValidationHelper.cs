/*
 * Format checks for mobile numbers, phone numbers, digit strings and email addresses; the mobile
 * and phone checks build on IsNumber.
 */
using System.Text.RegularExpressions;

namespace Solvemex.MS.Common.Helpers
{
    public static class ValidationHelper
    {
        public static bool IsMobile(string Value)
        {
            // Ten digits starting with 5 to 9 pass, e.g. "9876543210"; a leading "+", country code
            // or spaces fail in IsNumber.
            return IsNumber(Value)
                && Value.Length == 10
                && (Value.StartsWith("9") || Value.StartsWith("8") || Value.StartsWith("7") || Value.StartsWith("6") || Value.StartsWith("5"));
        }

        public static bool IsPhone(string Value)
        {
            // Digit strings of 6 to 15 characters pass.
            return IsNumber(Value)
                  && Value.Length >= 6
                  && !(Value.Length > 15);
        }

        public static bool IsNumber(string Value)
        {
            if (string.IsNullOrEmpty(Value)) return false;

            foreach (var c in Value)
            {
                // char.IsNumber accepts any Unicode numeric character, not only ASCII 0 to 9.
                if (!char.IsNumber(c))
                    return false;
            }
            return true;
        }

        public static bool IsEmail(string Value)
        {
            if (string.IsNullOrEmpty(Value)) return false;
            // No ignore-case option is set, so uppercase letters fail, and the last label must be
            // 2 to 4 letters.
            var rEMail = new Regex("^[_a-z0-9-+]+(\\.[_a-z0-9-+]+)*@[a-z0-9-]+(\\.[a-z0-9-]+)*(\\.[a-z]{2,4})$");//set the pattern to validate Email
            return rEMail.IsMatch(Value);
        }
    }
}
