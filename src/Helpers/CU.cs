/*
 * Small conversion helpers: a string to a UTF-8 memory stream and back, and reading an enum
 * value's Description attribute.
 */
using System.ComponentModel;
using System.Reflection;

namespace Solvemex.MS.Common.Helpers
{
    public static class CU
    {
        public static Stream GetStream(string data)
        {
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(data));
        }
        /// <summary>
        /// Reads from the stream's current position to the end; the reader is not disposed, so the
        /// stream is not closed by this call.
        /// </summary>
        public static string GetString(Stream stream)
        {
            return new StreamReader(stream).ReadToEnd();
        }

        /// <summary>
        /// Returns null when the member has no Description attribute, or when the value's name
        /// matches no single member, such as an undefined number.
        /// </summary>
        public static string? GetEnumDescription(this Enum enumValue)
        {
            var enumType = enumValue.GetType();
            var memberInfos = enumType?.GetMember(enumValue.ToString());
            var memberInfo = memberInfos?.FirstOrDefault();
            var descriptionAttribute = memberInfo?.GetCustomAttribute<DescriptionAttribute>();

            return descriptionAttribute?.Description;
        }
    }
}
