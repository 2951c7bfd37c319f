/*
 * Base for option groups that keeps, beside the subclass's own properties, a list of property
 * names marked as enabled. The option page renderer adds and removes names as its checkboxes
 * change. The serializer writes the list as one comma-joined attribute and restores it through
 * ReadEnabledValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AldaVio.Configuration.ComponentModel
{
    public abstract class Options : ICloneable
    {
        private List<string> enabledValues;

        protected Options()
        {
            enabledValues = new List<string>();
        }

        object ICloneable.Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Copies the fields shallowly but gives the copy its own list, so enabling a name on one
        /// object leaves the other as it was.
        /// </summary>
        public Options Clone()
        {
            Options clone = (Options)MemberwiseClone();
            clone.enabledValues = new List<string>(enabledValues);
            return clone;
        }

        /// <summary>
        /// Keeps names unique: returns true when the name was added and false when it was already
        /// present.
        /// </summary>
        public bool AddEnabledValue(string value)
        {
            bool contains = enabledValues.Contains(value);

            if (!contains)
                enabledValues.Add(value);

            return !contains;
        }

        public bool RemoveEnabledValue(string value)
        {
            return enabledValues.Remove(value);
        }

        public string[] ObtainEnabledValues()
        {
            return enabledValues.ToArray();
        }

        public bool IsEnabled(string value)
        {
            return enabledValues.Contains(value);
        }

        public IEnumerable<string> IterateEnableValues()
        {
            return enabledValues;
        }

        /// <summary>
        /// Replaces the whole list. Null or empty input leaves it empty, and empty items are
        /// dropped, so "a,,b" gives two names.
        /// </summary>
        public void ReadEnabledValues(string arr)
        {
            enabledValues.Clear();

            if (!String.IsNullOrEmpty(arr))
            {
                string[] values = arr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                enabledValues.AddRange(values);
            }
        }
    }
}
