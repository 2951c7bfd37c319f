using System;
using System.Runtime.CompilerServices;

namespace AldaVio.Core.Runtime {
    public static class ConvertExtensions {
        public static T DirectCast<T>(this object instance) {
            // An instance of T is cast as it is; otherwise Convert.ChangeType needs an IConvertible
            // source and throws on null for value types or on unconvertible input.
            return instance is T ? (T)instance : (T)Convert.ChangeType(instance, typeof(T));
        }
    }
}
