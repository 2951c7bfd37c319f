/*
 * Marks a class, at most once and not inherited, with naming, category and hidden settings.
 * GetAttribute reads that mark from a reflected member and returns null when it is absent.
 */
using System;

namespace AldaVio.Configuration.ComponentModel {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class OptionsAttribute : Attribute {
        public OptionsAttribute() {
        }

        public static OptionsAttribute GetAttribute(System.Reflection.MemberInfo mi) {
            return (OptionsAttribute)(Attribute.GetCustomAttribute(mi, typeof(OptionsAttribute)));
        }

        public string ShortName { get; set; }
        public string LongName { get; set; }
        public string Category { get; set; }
        public bool Hidden { get; set; }
    }
}
