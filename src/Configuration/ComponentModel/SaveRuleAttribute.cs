/*
 * Marks a property, at most once and not inherited, with save settings: an ignore flag, an
 * enabled-only flag, a SaveRule and a child type. GetAttribute returns null when the property
 * carries no such mark.
 */
using System;

namespace AldaVio.Configuration.ComponentModel {
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class SaveRuleAttribute : Attribute {
        public SaveRuleAttribute() {
        }

        public static SaveRuleAttribute GetAttribute(System.Reflection.MemberInfo mi) {
            return Attribute.GetCustomAttribute(mi, typeof(SaveRuleAttribute)) as SaveRuleAttribute;
        }

        public bool Ignore { get; set; }
        public bool OnlyEnabled { get; set; }
        public SaveRule Rule { get; set; }
        public Type ChildType { get; set; }
    }
}
