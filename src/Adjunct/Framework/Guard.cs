using System;
using System.Linq.Expressions;

namespace Adjunct.Framework
{
    internal static class Guard
    {
        /// <summary>
        /// Throws ArgumentNullException, named after the lambda's member, when its value is null.
        /// </summary>
        public static void NotNull<T>(Expression<Func<T>> reference)
        {
            if (reference.Compile()() == null)
            {
                throw new ArgumentNullException(((MemberExpression) reference.Body).Member.Name);
            }
        }
    }
}
