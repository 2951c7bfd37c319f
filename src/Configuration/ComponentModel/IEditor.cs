using System;
using System.Reflection;

namespace AldaVio.Configuration.ComponentModel
{
    /// <summary>
    /// A control that edits one options property.
    /// </summary>
    public interface IEditor
    {
        PropertyInfo RelatedProperty { get; set; }
        object Value { get; set; }
        bool IsDirty { get; }

        /// <summary>
        /// Fills the choices the editor offers from the property's type and current value.
        /// </summary>
        void SetStandardValues(object value);

        event EventHandler<EditorEventArgs> ValueChanged;
    }
}
