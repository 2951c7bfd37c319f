/*
 * Event data holding one value, fixed at construction and read-only afterwards.
 */
using System;

namespace AldaVio.Configuration.ComponentModel
{
    public sealed class EditorEventArgs : EventArgs
    {
        public EditorEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
