using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AldaVio.Core.Runtime {
    public static class EnumerableExtensions {
        /// <summary>
        /// A null condition means every element gets the action.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> self, Action<T> action) {
            ForEach(self, action, null);
        }

        public static void ForEach<T>(this IEnumerable<T> self, Action<T> action, Func<T, bool> condition) {
            try {
                foreach (T obj in self) {
                    if (condition == null || condition(obj) == true) {
                        action(obj);
                    }
                }
            } catch (InvalidOperationException) {
                // Elements already handled are processed again, and a collection that keeps
                // changing recurses without limit.
                ForEach(self, action, condition);
            }
        }
    }
}
