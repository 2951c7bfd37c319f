/*
 * Attribute placed on an options property to tell the option page renderer how to show it. It sets
 * the label and description keys, the editor control and its layout (full width, fixed height, no
 * label), and whether a change needs a restart. DependentOn and ValidationFunction name another
 * property whose value enables this one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using AldaVio.Core;
using AldaVio.Core.Runtime;
using AldaVio.Startup.Resources;

namespace AldaVio.Configuration.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class EditorAttribute : Attribute
    {
        public EditorAttribute()
        {

        }

        public EditorAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public PropertyEditor Editor { get; set; }
        public bool ColSpan { get; set; }
        public Type ControlType { get; set; }
        public int Height { get; set; }
        public bool SkipLabel { get; set; }
        public bool RequiresRestart { get; set; }
        /// <summary>
        /// Name of another property of the same options class; the renderer uses it only when
        /// ValidationFunction is also set.
        /// </summary>
        public string DependentOn { get; set; }
        public Type ValidationFunction { get; set; }
    }
}
