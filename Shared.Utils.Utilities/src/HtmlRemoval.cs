/*
 * Strips HTML tags from text. Two methods remove each shortest <...> span with the same pattern,
 * one using a cached compiled Regex. The third removes comments, then drops characters between
 * angle brackets in one scan.
 */
using System.Text.RegularExpressions;

namespace Shared.Utils.Utilities
{
    public static class HtmlRemoval
    {
        /// <summary>
        /// The lazy .*? ends each match at the first '&gt;', so "a&lt;b&gt;c&lt;/b&gt;" becomes
        /// "ac". Because '.' skips newlines, a tag split across lines stays.
        /// </summary>
        private static Regex _htmlRegex = new Regex("<.*?>", RegexOptions.Compiled);

        /// <summary>
        /// Compiled regular expression for performance.
        /// </summary>
        public static string StripTagsRegexCompiled(string source)
        {
            return _htmlRegex.Replace(source, string.Empty);
        }


        /// <summary>
        /// Remove HTML from string with regular expression.
        /// </summary>
        public static string StripTagsRegex(string source)
        {
            return Regex.Replace(source, "<.*?>", string.Empty);
        }

        /// <summary>
        /// Remove HTML tags from string using char array.
        /// </summary>
        public static string StripTagsCharArray(string source)
        {
            // Output is never longer than the input, so this length still suffices after comments
            // are removed.
            char[] array = new char[source.Length];
            int arrayIndex = 0;
            bool inside = false;

            if (source.Contains("<!--"))
            {
                source = Regex.Replace(source, "<!--.*?-->", "", RegexOptions.Singleline);
            }

            for (int i = 0; i < source.Length; i++)
            {
                char let = source[i];
                // Any '<' skips up to the next '>', and stray brackets are dropped too: "x < y >
                // z" becomes "x  z".
                if (let == '<')
                {
                    inside = true;
                    continue;
                }
                if (let == '>')
                {
                    inside = false;
                    continue;
                }
                if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
            }
            return new string(array, 0, arrayIndex);
        }
    }
}
