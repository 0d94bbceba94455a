/*
 * Deep-copies a value by serializing it to JSON with Newtonsoft and deserializing it back into T.
 */
using Newtonsoft.Json;

namespace Shared.Utils.Utilities
{
    public static class ExtensionMethods
    {
        // Deep clone
        public static T DeepCopy<T>(this T self)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(self));
        }
    }
}
