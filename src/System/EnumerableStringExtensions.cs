namespace System
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Adds helper extension methods to IEnumerable string.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Contained by internal type.")]
    internal static class EnumerableStringExtensions
    {
        /// <summary>
        /// A convenience wrapper to run Enumerable.Any() on IEnumerable{string}
        /// that uses String.EndsWith().
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="endsWith">The string to compare the suffix to.</param>
        /// <param name="comparison">The string comparison options.</param>
        /// <returns>
        /// True if one of the enumerated strings ends with the specified value.
        /// </returns>
        public static bool AnyEndsWith(this IEnumerable<string> items, string endsWith, StringComparison comparison = StringComparison.CurrentCulture)
        {
            // Defaults to a culture-sensitive comparison, unlike the OrdinalIgnoreCase default of
            // SafeTrimEnd. It stops at the first match, and a null item reached before that
            // throws.
            return items.Any(i => i.EndsWith(endsWith, comparison));
        }

        /// <summary>
        /// A convenience wrapper to run Enumerable.Any() on IEnumerable{string}
        /// that uses String.StartsWith().
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="beginsWith">The string to compare the prefix to.</param>
        /// <param name="comparison">The string comparison options.</param>
        /// <returns>
        /// True if one of the enumerated strings begins with the specified value.
        /// </returns>
        public static bool AnyStartsWith(this IEnumerable<string> items, string beginsWith, StringComparison comparison = StringComparison.CurrentCulture)
        {
            // Same rules as AnyEndsWith, applied to prefixes.
            return items.Any(i => i.StartsWith(beginsWith, comparison));
        }

        /// <summary>
        /// A convenience shorthand method to convert a IEnumerable{string} to lower case.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>The specified enumerable, converted to lower-case.</returns>
        public static IEnumerable<string> ToLowerInvariant(this IEnumerable<string> source)
        {
            // Deferred: nothing is lowered until the result is enumerated. Each enumeration
            // re-reads source, so later changes to it show up.
            return source.Select(item => item.ToLowerInvariant());
        }
    }
}
