    /*
     * Reads typed values from the appSettings section and writes values back to the web
     * application's configuration file. Get converts the raw string with the type's TypeDescriptor
     * converter using the invariant culture, so "1.5" parses as 1.5 for double in any locale. The
     * fallback overload returns the supplied default for a missing key or a failed conversion.
     */
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Web.Configuration;

namespace Shared.Utils.Utilities
{
    public class AppSettings
    {
        public static T Get<T>(string key)
        {
            var value = ConfigurationManager.AppSettings[key];
            var converter = TypeDescriptor.GetConverter(typeof(T));
            object result = null;
            // A missing key is reported before any conversion is tried, so callers can tell it
            // apart from a value that fails to parse.
            if (value == null)
            {
                throw new AppSettingNotFoundException("Value is null");
            }
            try
            {
                result = converter.ConvertFromInvariantString(value);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException(value, ex);
            }

            return (T)result;
        }

        public static T Get<T>(string key, T fallBackValue)
        {
            try
            {
                return Get<T>(key);
            }
            catch (AppSettingNotFoundException)
            {
                return fallBackValue;
            }
            catch (NotSupportedException)
            {
                return fallBackValue;
            }
        }
        public static void Set(string key, string value)
        {
            // Opens the configuration at the application root. It adds the key if it is absent or
            // overwrites its value, and Save writes the change to disk.
            Configuration config = WebConfigurationManager.OpenWebConfiguration("~");
            KeyValueConfigurationCollection keyValueCollection = config.AppSettings.Settings;
            if (keyValueCollection[key] == null)
            { 
                keyValueCollection.Add(key, value);
            }
            else
            {
                keyValueCollection[key].Value = value;
            }
            config.AppSettings.Settings[key].Value = value;
            config.Save();
        }
    }
}
