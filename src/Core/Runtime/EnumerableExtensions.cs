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
            List<T> items;
            try {
                items = new List<T>(self);
            } catch (InvalidOperationException) {
                // A collection changed while it is copied is copied again; no element has been
                // handled yet, and an action's own errors reach the caller.
                ForEach(self, action, condition);
                return;
            }
            foreach (T obj in items) {
                if (condition == null || condition(obj) == true) {
                    action(obj);
                }
            }
        }
    }
}
