/*
 * Gives typed access to appSettings entries, writes to the web configuration file, and offers a
 * pair of helpers that parse a given string into a type. Every read path uses the type's
 * TypeDescriptor converter with the invariant culture. Any conversion failure is wrapped in a
 * NotSupportedException that carries the raw text, and the fallback overloads catch it and return
 * the default.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Web.Configuration;


namespace Shared.Utils.Utilities
{
    public static class ConfigSettingsUtilities
    {
        public static T Get<T>(string key)
        {
            var value = ConfigurationManager.AppSettings[key];
            var converter = TypeDescriptor.GetConverter(typeof(T));
            object result = null;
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
                // Get<T>(key) passes a missing value straight to the converter. This overload
                // checks for the key first, so an absent setting returns the fallback without any
                // conversion.
                if (ConfigurationManager.AppSettings[key] == null)
                {
                    return fallBackValue;
                }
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
            
            // Same write path as AppSettings.Set: it adds a missing key or replaces its value,
            // then saves the file at the application root.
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

        public static T GetValue<T>(string key, T fallBackValue)
        {
            try
            {
                return GetValue<T>(key);
            }
            catch (NotSupportedException)
            {
                return fallBackValue;
            }
        }

        /// <summary>
        /// Converts the passed string itself, with no configuration lookup, so
        /// GetValue&lt;int&gt;("42") returns 42.
        /// </summary>
        public static T GetValue<T>(string key)
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            object result = null;

            try
            {
                result = converter.ConvertFromInvariantString(key);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException(key, ex);
            }

            return (T)result;
        }
    }
}
