namespace System.Linq
{
    using System.Collections.Generic;

    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Will recursively walk a hiearchical tree structure of an IEnumerable
        /// to find an object contained with, if it exists.
        /// </summary>
        /// <example>
        /// Whenever you have an items resource with an id, what if that selectedItem has child nodes, and
        /// you need to recursively walk through them to make sure they exist before attempting ot use them.
        /// </example>
        /// <typeparam name="T">Object type must implement IEnumerable of itself</typeparam>
        /// <param name="source">The root object</param>
        /// <param name="predicate">A function filter</param>
        /// <returns>The objects that match the predicate</returns>
        public static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, bool> predicate) where T : IEnumerable<T>
        {
            // Within each call, all matches among one set of siblings are added first, then the
            // first sibling's descendants, and so on. The tree must be acyclic, or the recursion
            // never ends.
            var list = new List<T>();

            Y<IEnumerable<T>>(f => items =>
            {
                list.AddRange(items.Where(predicate));
                foreach (var item in items) { f(item); }
            })(source);

            return list;
        }

        /// <summary>
        /// Will recursively walk a hiearchical tree structure of an IEnumerable
        /// to find an object contained with, if it exists.
        /// </summary>
        /// <example>
        /// Whenever you have an items resource with an id, what if that selectedItem has child nodes, and
        /// you need to recursively walk through them to make sure they exist before attempting ot use them.
        /// </example>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="source">The root object</param>
        /// <param name="getChildren">getChildren</param>
        /// <param name="predicate">A function filter</param>
        /// <returns>The objects that match the predicate</returns>
        public static IEnumerable<T> Traverse<T>(this T source, Func<T, IEnumerable<T>> getChildren, Func<T, bool> predicate = null)
        {
            predicate = predicate ?? (x => true);
            var list = new List<T>();
            // The recursion begins at the children, so the root is tested here on its own. With no
            // predicate, the root is always the first element.
            if (predicate(source)) { list.Add(source); }
            Y<IEnumerable<T>>(f => items =>
            {
                list.AddRange(items.Where(predicate));
                // For leaves, getChildren must return an empty sequence rather than null, because
                // Where throws on a null source.
                foreach (var item in items) { f(getChildren(item)); }
            })(getChildren(source));

            return list;
        }

        /// <summary>
        /// Will recursively walk a hiearchical tree structure of an IEnumerable
        /// to find an object contained with, if it exists.
        /// </summary>
        /// <example>
        /// Whenever you have an items resource with an id, what if that selectedItem has child nodes, and
        /// you need to recursively walk through them to make sure they exist before attempting ot use them.
        /// </example>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="source">The root objects</param>
        /// <param name="getChildren">getChildren</param>
        /// <param name="predicate">A function filter</param>
        /// <returns>The objects that match the predicate</returns>
        public static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getChildren, Func<T, bool> predicate = null)
        {
            predicate = predicate ?? (x => true);
            var list = new List<T>();
            // The roots themselves form the first level of the walk, so unlike the single-root
            // overload no separate root check is needed.
            Y<IEnumerable<T>>(f => items =>
            {
                list.AddRange(items.Where(predicate));
                foreach (var item in items) { f(getChildren(item)); }
            })(source);

            return list;
        }


        public static IEnumerable<TResult> Traverse<TSource, TResult>(this TSource source, Func<TSource, IEnumerable<TSource>> getChildren, Func<TSource, IEnumerable<TResult>> transform, Func<TResult, bool> predicate = null)
        {
            predicate = predicate ?? (x => true);
            var list = new List<TResult>();
            // This overload walks in pre-order: each node's transformed results come before those
            // of its children. transform must likewise return an empty sequence rather than null.
            list.AddRange(transform(source).Where(predicate));
            Y<IEnumerable<TSource>>(f => items =>
            {
                foreach (var item in items)
                {
                    list.AddRange(transform(item).Where(predicate));
                    f(getChildren(item));
                }
            })(getChildren(source));

            return list;
        }

        /// <summary>
        /// Turns a function that receives "the action to recurse with" into a recursive action.
        /// Y(f) is only evaluated when the returned action runs, so building it does not loop. Each
        /// tree level adds stack frames, so very deep trees can overflow the stack.
        /// </summary>
        private static Action<T> Y<T>(Func<Action<T>, Action<T>> f)
        {
            return a => f(Y(f))(a);
        }
    }
}
