using Newtonsoft.Json;

namespace Shared.Utils.Utilities
{
    public static class ExtensionMethods
    {
        // Deep clone
        public static T DeepCopy<T>(this T self)
        {
            var serialized = JsonConvert.SerializeObject(self);
            return JsonConvert.DeserializeObject<T>(serialized);
        }
    }
}
