using System.Configuration;

namespace JALNETRA.Common
{
    /// <summary>
    /// Reads the application's settings (appSettings of the host's config file).
    /// </summary>
    public static class ConfigSettings
    {
        public static string ReadConfigValue(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
    }
}
