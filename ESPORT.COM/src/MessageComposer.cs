/*
 * Merges signature, unsubscribe and disclaimer text into a message body, then replaces
 * caller-supplied field keys with their values. Compose follows ComClient.AddPartsToMessage but
 * decides by whether each part has text rather than by flags. ReplaceFieldValues performs only the
 * field step.
 */
using System.Collections.Generic;

namespace ESPORT.COM
{
    public static class MessageComposer
    {
        public static string Compose(string message, Dictionary<string, string> fields, string signature, string unsubscribe, string disclaimer)
        {
            string ret = message;

            // A placeholder that is present is always replaced, with empty text when the part is
            // null, so no placeholder is left behind. A blank part is never appended.
            if (ret.Contains("##ASSINATURA##"))
            {
                ret = ret.Replace("##ASSINATURA##", signature ?? string.Empty);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(signature)) ret += "<br />" + signature;
            }
            if (ret.Contains("##UNSUBSCRIBE##"))
            {
                ret = ret.Replace("##UNSUBSCRIBE##", unsubscribe ?? string.Empty);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(unsubscribe)) ret += "<br />" + unsubscribe;
            }
            if (ret.Contains("##DISCLAIMER##"))
            {
                ret = ret.Replace("##DISCLAIMER##", disclaimer ?? string.Empty);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(disclaimer)) ret += "<br />" + disclaimer;
            }

            // Fields are applied after the parts, so a key can also match text inside an inserted
            // signature or disclaimer. Keys are replaced in enumeration order, and each later key
            // sees the results of the earlier ones.
            if (fields != null)
            {
                foreach (KeyValuePair<string, string> entry in fields)
                {
                    ret = ret.Replace(entry.Key, entry.Value);
                }
            }

            return ret;
        }

        /// <summary>
        /// A null fields dictionary returns the message unchanged.
        /// </summary>
        public static string ReplaceFieldValues(string message, Dictionary<string, string> fields)
        {
            string ret = message;

            if (fields != null)
            {
                foreach (KeyValuePair<string, string> entry in fields)
                {
                    ret = ret.Replace(entry.Key, entry.Value);
                }
            }

            return ret;
        }
    }
}
