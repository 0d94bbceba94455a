using System;
using System.Configuration;

namespace galtalor.pt.secure
{
    public static class AppConfigSettings
    {

        /// <summary>
        /// Generic AppSettings reader. It supports all simple types by using a TypeConverter.
        /// If the setting isn't found, it throws AppSettingNotFoundException.
        /// If the conversion fails, it throws System.NotSupportedException.
        /// </summary>
        /// <typeparam name="T">Desired type to convert the setting to. This can be
        /// any simple type that is supported by a TypeConvert sub-class.</typeparam>
        /// <param name="key">Name of the key in the AppSettings section of the application's
        /// configuration file.</param>
        /// <returns>Converted setting requested by the key.</returns>
        public static T Get<T>(string key)
        {
            // Reads the cached appSettings. After a file change it stays stale until
            // RefreshSection runs.
            string value = ConfigurationManager.AppSettings[key];

            // A whitespace value counts the same as a missing key.
            if (string.IsNullOrWhiteSpace(value))
                throw new AppSettingNotFoundException(key);

            var typer = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
            object convertedValue = null;
            try
            {
                // Uses invariant-culture conversion, so "true" and "True" both give true for bool,
                // whatever the current culture.
                convertedValue = typer.ConvertFromInvariantString(value);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException(value, ex);
            }
            return (T)convertedValue;
        }

        /// <summary>
        /// Generic AppSettings reader. If the setting isn't found or the converstion
        /// fails, it will return the default value.
        /// </summary>
        /// <typeparam name="T">Desired type to convert the setting to. This can be
        /// any simple type that is supported by a TypeConvert sub-class.</typeparam>
        /// <param name="key">Name of the key in AppSettings section of the application's
        /// configuration file.</param>
        /// <param name="fallBackValue">Value to return if there is a problem
        /// reading the setting.</param>
        /// <returns>Converted setting requested by the key, or if there were errors,
        /// the fallBackValue.</returns>
        public static T Get<T>(string key, T fallBackValue)
        {
            // Only a missing key or a failed conversion gives the fallback. Other exceptions, such
            // as a malformed config file, still propagate.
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
    }

    public class AppSettingNotFoundException : Exception
    {
        public AppSettingNotFoundException()
        {
        }
        public AppSettingNotFoundException(string message) : base(message)
        {
        }
        public AppSettingNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
