/*
 * Turns enum members into localized text by reading the EnumNameAttribute on each member and
 * looking its key up in StringTable. GetDisplayNames builds text-and-number pairs for a whole enum
 * type, which suits filling selection lists; ToDisplayString and HasDisplayName work on one value.
 * Members without the attribute are left out of the list, and ToDisplayString falls back to the
 * member's own name for them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using AldaVio.Startup.Resources;
using AldaVio.Core.Runtime;

namespace AldaVio.Configuration.ComponentModel
{
    public static class EnumExtension
    {
        public static IList<ValuePair<string, int>> GetDisplayNames(this Enum enumeration)
        {
            return GetDisplayNames(enumeration.GetType());
        }
        public static IList<ValuePair<string, int>> GetDisplayNames(Type enumType)
        {
            List<ValuePair<string, int>> list = new List<ValuePair<string, int>>();

            // Public static fields are the enum's named members, aliases included, so two tagged
            // members sharing a number give two entries with that number.
            foreach (var field in enumType.GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                Attribute attr;
                if ((attr = System.Attribute.GetCustomAttribute(field, typeof(ComponentModel.EnumNameAttribute))) != null)
                    list.Add(new ValuePair<string, int>(StringTable.GetString(attr.ToString()), (int)field.GetValue(null)));
            }

            return list;
        }

        public static string ToDisplayString(this Enum enumeration)
        {
            // A value that is not one named member, such as 5 in an enum defining 0 to 3, has no
            // matching field and yields an empty string.
            FieldInfo field = enumeration.GetType().GetField(enumeration.ToString(), BindingFlags.Static | BindingFlags.Public);
            if (field == null) return String.Empty;

            Attribute attr;
            if ((attr = System.Attribute.GetCustomAttribute(field, typeof(ComponentModel.EnumNameAttribute))) == null) return enumeration.ToString();
            return StringTable.GetString(attr.ToString());
        }

        public static bool HasDisplayName(this Enum enumeration)
        {
            return System.Attribute.GetCustomAttribute(enumeration.GetType().GetField(enumeration.ToString(), BindingFlags.Static | BindingFlags.Public), typeof(ComponentModel.EnumNameAttribute)) != null;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class EnumNameAttribute : Attribute
    {
        /// <summary>
        /// Holds the resource key, which ToString returns so callers can pass it straight to
        /// StringTable.
        /// </summary>
        private string name;

        public EnumNameAttribute(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
