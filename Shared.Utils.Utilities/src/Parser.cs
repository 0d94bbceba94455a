using System;
using System.ComponentModel;
using System.Globalization;

namespace Shared.Utils.Utilities
{
    public class Parser
    {
        public class ParserException : Exception
        {
            public ParserException() : base() { }
            public ParserException(string message) : base(message) { }
            public ParserException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Null or whitespace input throws ParserException. Conversion failures are wrapped in
        /// NotSupportedException. Other types are converted with the invariant culture.
        /// </summary>
        public static T Parse<T>(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ParserException(key);
            }

            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));

            object returnType = null;
            try
            {
                if (TypeExtentions.IsFloatNumericType(typeof(T)))
                {
                    // Quando faz o converte do valor : "999992233,4456" devolve -999992233.4456
                    // Como sulta esta conversao, tenho de colocar a culture a INVARIANT e mudar de "," to "."
                    // Exemplo do seguinte link:  https://stackoverflow.com/questions/12250554/typeconverter-convertfromstring-failing
                    CultureInfo CI = System.Globalization.CultureInfo.InvariantCulture;
                    // Every comma becomes a dot, so "1,5" gives 1.5, but "1,234.5" ends up with
                    // two dots and fails.
                    returnType = converter.ConvertFromString(null, CI, key.Replace(",", "."));
                }
                else
                {
                    returnType = converter.ConvertFromInvariantString(key);
                }
            }
            catch (Exception ex)
            {
                throw new NotSupportedException(key, ex);
            }

            return (T)returnType;
        }


        /// <summary>
        /// Parse the specified key. If the key is not parsable returns fallBackValue
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="fallBackValue">Fall back value.</param>
        /// <typeparam name="T"></typeparam>
        public static T Parse<T>(string key, T fallBackValue)
        {
            // Only these two exception types return the fallback: Parse<int>("abc", 0) returns 0.
            // Any other exception propagates.
            try
            {
                return Parser.Parse<T>(key);
            }
            catch (ParserException)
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
