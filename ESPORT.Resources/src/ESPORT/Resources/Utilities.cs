using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;

namespace ESPORT.Resources
{
    public class Utilities
    {

        /// <summary>
        /// This function retrieves the value specified for the given string name using the ResourceManager class for the type passed as a parameter.
        /// </summary>
        public static string GetResource(System.Type t, string resourceName)
        {
            ResourceManager rm = new ResourceManager(t);
            return rm.GetString(resourceName);
        }

        public static string GetResourceWithCulture(Type t, string resourceValue, string l, List<string> values = null)
        {
            var resourceManager = new ResourceManager(t);

            // Already in the requested language, so the given text is formatted as is, without any
            // lookup.
            if (string.IsNullOrEmpty(l) || l == Thread.CurrentThread.CurrentCulture.ToString())
            {
                // Placeholders beyond the supplied values make string.Format throw a
                // FormatException.
                return string.Format(resourceValue, values != null ? values.ToArray() : new string[] { });
            }
            else
            {
                // A failed reverse lookup, or a key missing in the target culture, yields null
                // here.
                var str = resourceManager.GetString(GetResNameByValue(t, resourceValue), new CultureInfo(l, false));

                if (str == null)
                {
                    str = "";
                }
                return string.Format(str, values != null ? values.ToArray() : new string[] { });
            }
        }

        private static string GetResNameByValue(Type t, string value)
        {
            ResourceManager rm = new ResourceManager(t);

            // Get all entries in the ResourceSet
            var entries = rm.GetResourceSet(
                CultureInfo.CurrentCulture, true, true)
                .OfType<DictionaryEntry>();

            // See if there's any entry with a matching value
            var entry = entries.FirstOrDefault(e => e.Value.ToString() == value);

            // Keys are matched against values in the current culture's resource set, so this only
            // finds the key when the given text is in the current language. With several keys
            // sharing a value, the first match wins. No match gives "", which is a valid key
            // lookup.
            return entry.Key?.ToString() ?? "";
        }

    }
}
