/*
 * Reads integer settings from the application's appSettings and returns the default when the key
 * is missing, unparsable or the configuration cannot be loaded.
 */
using System.Configuration;

namespace Pelvilor.Common.Helpers;

public static class AppSettingsHelper
{
    public static int GetAppSettings (string key, int defaultValue)
    {
        // Passing null means a missing key yields null, which TryParse rejects.
        if (int.TryParse(GetAppSettings(key, null), out var value))
        {
            return value;
        }

        return defaultValue;
    }

    private static string GetAppSettings (string key, string defaultValue)
    {
        try {
            return ConfigurationManager.AppSettings [key] ?? defaultValue;
        } catch (ConfigurationErrorsException) {
            return defaultValue;
        }
    }
}
