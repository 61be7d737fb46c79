namespace System
{
    using System.Collections.Generic;
    using System.Linq;

    internal static class StringExtensions
    {
        /// <summary>
        /// EndsWith without a comparison argument uses the current culture. A null value throws
        /// here instead of returning null as the Safe methods do.
        /// </summary>
        public static string EnsureEndsWith(this string value, string end)
        {
            if (!value.EndsWith(end))
            {
                return value + end;
            }

            return value;
        }

        public static string EnsureStartsWith(this string value, string start)
        {
            if (!value.StartsWith(start))
            {
                return start + value;
            }

            return value;
        }
        public static string SafeTrim(this string source)
        {
            return source != null ? source.Trim() : null;
        }

        /// <summary>
        /// Removes at most one occurrence and ignores case by default. "Report.TXT" with ".txt"
        /// gives "Report", and "a.." with "." gives "a.".
        /// </summary>
        public static string SafeTrimEnd(this string source, string trimThis, StringComparison compareType = StringComparison.OrdinalIgnoreCase)
        {
            if (source == null)
            {
                return null;
            }

            if (!source.EndsWith(trimThis, compareType))
            {
                return source;
            }

            return source.Substring(0, source.Length - trimThis.Length);
        }

        /// <summary>
        /// Same single-removal rule at the front: "//x" with "/" gives "/x".
        /// </summary>
        public static string SafeTrimStart(this string source, string trimThis, StringComparison compareType = StringComparison.OrdinalIgnoreCase)
        {
            if (source == null)
            {
                return null;
            }

            if (!source.StartsWith(trimThis, compareType))
            {
                return source; //returns original
            }

            return source.Substring(trimThis.Length);
        }

        /// <summary>
        /// Splits a string and optionally removes empty elements
        /// </summary>
        /// <param name="source">The value.</param>
        /// <param name="seperator">The seperator.</param>
        /// <param name="removeEmptyElements">If true, will remove empty elements</param>
        /// <returns>Enumerable of trimmed non-empty tokens</returns>
        public static IEnumerable<string> SplitAndTrim(this string source, char seperator, bool removeEmptyElements = true)
        {
            return SplitAndTrim(source, new[] { seperator }, removeEmptyElements);
        }

        /// <summary>
        /// Splits a string and optionally removes empty elements
        /// </summary>
        /// <param name="source">The value.</param>
        /// <param name="seperators">The seperators.</param>
        /// <param name="removeEmptyElements">If true, will remove empty elements</param>
        /// <returns>Enumerable of trimmed non-empty tokens</returns>
        public static IEnumerable<string> SplitAndTrim(this string source, char[] seperators, bool removeEmptyElements = true)
        {
            // A null source yields null, not an empty sequence.
            if (source == null)
            {
                return null;
            }

            // Trimming happens before removal, so whitespace-only tokens also count as empty. " a,
            // ,b," split on ',' gives ["a","b"], or ["a","","b",""] when empty elements are kept.
            var list = source.Split(seperators).Select(s => s.Trim()).ToList();
            if (removeEmptyElements) list.RemoveAll(s => s == string.Empty);
            return list;
        }
    }

}
