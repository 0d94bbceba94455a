using System;
using System.Configuration;
using System.ComponentModel;

namespace eComBox
{
    /// <summary>
    /// Wrapper para obtener setting desde el archivo de configuración
    /// </summary>
    public static class ConfigSettings
    {
        /// <summary>
        /// Obtiene setting desde el archivo de configuración     
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public static T Get<T>(string key)
        {
            // A missing key and a key whose value is empty or whitespace are treated alike, and
            // both throw AppSettingNotFoundException.
            var value = ConfigurationManager.AppSettings[key];

            if (string.IsNullOrWhiteSpace(value))
                throw new AppSettingNotFoundException(key);

            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            object result = null;
            try
            {
                // Parsing uses the invariant culture, so "1.5" reads the same whatever the
                // machine's locale is.
                result = tc.ConvertFromInvariantString(value);
            }
            catch (Exception e)
            {
                // The raw setting text becomes the exception message, and the converter's error is
                // kept as the inner exception.
                throw new NotSupportedException(value, e);
            }

            return (T)result;
        }


        /// <summary>
        /// Obtiene setting desde el archivo de configuración con valor por defecto    
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public static T Get<T>(string key, T fallBackValue)
        {
            // Only a missing value or a failed conversion yields the fallback. Any other exception
            // propagates.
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
}
