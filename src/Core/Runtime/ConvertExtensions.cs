using System;
using System.Runtime.CompilerServices;

namespace AldaVio.Core.Runtime {
    public static class ConvertExtensions {
        public static T DirectCast<T>(this object instance) {
            // Convert.ChangeType needs an IConvertible source and throws on null for value types
            // or on unconvertible input.
            return (T)Convert.ChangeType(instance, typeof(T));
        }
    }
}
