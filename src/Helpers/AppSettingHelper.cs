/*
 * Builds one AppSettings object for the whole process on the first call. A missing file or missing
 * AccessToken section gives default TokenSettings instead of an error. Because the object is never
 * rebuilt, edits to the file after that first call are not seen.
 */
using Microsoft.Extensions.Configuration;
using Solvemex.MS.Common.Models;

namespace Solvemex.MS.Common.Helpers
{
    /// <summary>
    /// Reads the running program's appsettings.json, the one beside the program, once.
    /// </summary>
    public static class AppSettingHelper
    {
        private static AppSettings? settings;

        public static AppSettings GetSettings()
        {
            return settings ??= new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: true)
                .Build()
                .Get<AppSettings>() ?? new AppSettings();
        }
    }

    public class AppSettings
    {
        public TokenSettings AccessToken { get; set; } = new();
    }
}
