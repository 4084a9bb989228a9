/*
 * Lenient parsers that turn strings into ints, bools, int lists, GUIDs and dates, returning null
 * or an empty list instead of throwing. GetString(DateTime) writes the comma-separated
 * year,month,day,hour,minute,second form that GetDateTime tries first. GetDateTime then falls back
 * to general conversion, day-first text and a comma-separated date-only form, returning the first
 * success.
 */
namespace Solvemex.MS.Common.Helpers
{
    public class TypeConvertHelper
    {
        public static int? GetInteger(string? Value)
        {
            try
            {
                // Convert.ToInt32 returns 0 for a null string, so null yields 0 rather than null;
                // non-numeric or out-of-range text yields null.
                return Convert.ToInt32(Value);
            }
            catch
            {
                return null;
            }
        }

        public static bool? GetBoolean(string? Value)
        {
            try
            {
                // A null string gives false; only "true" or "false" text, case-insensitive and
                // trimmed, parses, and anything else gives null.
                return Convert.ToBoolean(Value);
            }
            catch
            {
                return null;
            }
        }
        public static List<int> GetListOfInt(string? Value)
        {
            try
            {
                // A null Value returns null despite the list return type. One bad element empties
                // the whole result: "1,2,x" and "" give an empty list, while "1, 2" parses because
                // int.Parse allows surrounding spaces.
                return Value?.Split(',')?.Select(int.Parse)?.ToList()!;
            }
            catch
            {
                return [];
            }
        }

        public static Guid? GetGuid(string Value)
        {
            try
            {
                // Null or malformed input throws inside and returns null.
                return new Guid(Value);
            }
            catch
            {
                return null;
            }
        }

        public static string? GetString(DateTime Value)
        {
            try
            {
                // Parts are not zero-padded, so 9 o'clock gives "9", and the DateTime kind is
                // dropped.
                return Value.Year.ToString() + "," +
                       Value.Month.ToString() + "," +
                       Value.Day.ToString() + "," +
                       Value.Hour.ToString() + "," +
                       Value.Minute.ToString() + "," +
                       Value.Second.ToString();
            }
            catch
            {
                return null;
            }
        }

        public static DateTime? GetDateTime(string? Value)
        {
            // The six-part comma form is tried before Convert.ToDateTime so GetString output
            // converts back; day-first parsing comes before the three-part comma form.
            var result = GetDateTime_yyyyMMddHHmmss(Value);
            if (result != null)
            {
                return result;
            }

            result = GetDateTime_Convert(Value);
            if (result != null)
            {
                return result;
            }

            result = GetDateTime_ddMMyyyy(Value);
            if (result != null)
            {
                return result;
            }

            result = GetDateTime_yyyyMMdd(Value);
            if (result != null)
            {
                return result;
            }

            return null;
        }

        private static DateTime? GetDateTime_yyyyMMddHHmmss(string? Value)
        {
            try
            {
                // Only the first six comma parts are used; fewer parts throw and return null, and
                // extra parts are ignored.
                var parts = Value!.Split([","], StringSplitOptions.None);

                return new DateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
            }
            catch
            {
                return null;
            }
        }

        private static DateTime? GetDateTime_yyyyMMdd(string? Value)
        {
            try
            {
                // Reads only the first three comma parts as year, month and day; extra parts are
                // ignored.
                var parts = Value!.Split([","], StringSplitOptions.None);

                return new DateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
            }
            catch
            {
                return null;
            }
        }

        private static DateTime? GetDateTime_Convert(string? Value)
        {
            try
            {
                // Parses with the current culture; a null string converts to DateTime.MinValue, so
                // GetDateTime(null) returns MinValue rather than null.
                return Convert.ToDateTime(Value);
            }
            catch
            {
                return null;
            }
        }

        private static DateTime? GetDateTime_ddMMyyyy(string? Value)
        {
            try
            {
                // Splits on dash, slash or space and reads parts as day, month, year: "d-m-y"
                // becomes new DateTime(y, m, d).
                var parts = Value!.Split(['-', '/', ' ']);
                return new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]));
            }
            catch
            {
                return null;
            }
        }
    }
}
