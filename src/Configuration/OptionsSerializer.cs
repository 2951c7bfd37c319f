/*
 * Saves and loads option objects as XML by reflecting over their public properties. Each object
 * becomes an Options element identified by its type's full name. Simple values become attributes,
 * Credentials become Domain, UserName and Password attributes, and collections or nested option
 * groups become child elements; SaveRuleAttribute picks among these or skips the property. Reading
 * finds the Options element with the matching Id and fills properties in place, leaving any
 * property without a stored value unchanged. Password encoding follows UsePasswordEncryption,
 * taken from RecoveryOptions unless set on the serializer.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

using AldaVio.Core.Network;
using AldaVio.Core;
using System.IO;

namespace AldaVio.Configuration
{
    internal sealed class OptionsSerializer
    {
        /// <summary>
        /// Null until set, which means the stored RecoveryOptions decides at each use.
        /// </summary>
        private bool? _usePasswordEncyption;

        public OptionsSerializer()
        {

        }

        /// <summary>
        /// Passing a null enabled list writes every property, not only the enabled ones.
        /// </summary>
        public void Write(Object options, XmlWriter writer)
        {
            writer.WriteStartElement("Options");
            writer.WriteAttributeString("Id", options.GetType().FullName);
            WriteDataOnly(options, writer, null);
            writer.WriteEndElement();
        }

        /// <summary>
        /// filter excludes the named properties, and a non-null enabled array keeps only the named
        /// ones. The enabled list itself goes first, as a comma-joined EnabledFields attribute,
        /// before any child element a property may start.
        /// </summary>
        public void WriteDataOnly(object options, XmlWriter writer, string[] enabled, params string[] filter)
        {
            if (options is AldaVio.Configuration.ComponentModel.Options)
                writer.WriteAttributeString("EnabledFields", String.Join(",", ((AldaVio.Configuration.ComponentModel.Options)options).ObtainEnabledValues()));

            foreach (PropertyInfo pi in options.GetType().GetProperties())
            {
                var attr = ComponentModel.SaveRuleAttribute.GetAttribute(pi);
                if (filter.Length > 0 && filter.FirstOrDefault(f => f == pi.Name) != null) continue;
                if (enabled != null && enabled.FirstOrDefault(e => e == pi.Name) == null) continue;
                if (attr != null && attr.Ignore) continue;

                object value = pi.GetValue(options, null);
                // Null values are left out entirely, so reading later leaves that property as it
                // was.
                if (value == null) continue;

                Write(writer, attr, pi, value);
            }
        }

        private void Write(XmlWriter writer, ComponentModel.SaveRuleAttribute attr, PropertyInfo pi, object val)
        {
            // With OnlyEnabled on a nested Options value, only that object's enabled properties
            // are written; for anything else enabled stays null.
            var enabled = attr != null && attr.OnlyEnabled && val is AldaVio.Configuration.ComponentModel.Options ? ((AldaVio.Configuration.ComponentModel.Options)val).ObtainEnabledValues() : null;

            if (attr != null && attr.Rule == ComponentModel.SaveRule.Collection)
            {
                writer.WriteStartElement(pi.Name);
                Write(writer, (IList)val, attr.OnlyEnabled);
                writer.WriteEndElement();
            }
            else if (attr != null && attr.Rule == ComponentModel.SaveRule.NestedOptions)
            {
                writer.WriteStartElement(pi.Name);
                WriteDataOnly(val, writer, enabled);
                writer.WriteEndElement();
            }
            else
            {
                // Credentials are written as bare Domain, UserName and Password attributes, not
                // under the property's name, and Read looks for the same three names.
                if (val is Credentials)
                    Write(writer, (Credentials)val);
                else
                    Write(writer, pi.Name, val);
            }
        }

        /// <summary>
        /// Scans forward over Options elements and reads only the first whose Id equals the type's
        /// full name. If none matches, the object is left untouched.
        /// </summary>
        public void Read(Object options, XmlReader reader)
        {
            string id = options.GetType().FullName;

            while (reader.ReadToFollowing("Options"))
            {
                if (reader.GetAttribute("Id") != id) continue;
                ReadDataOnly(options, reader);

                return;
            }
        }

        /// <summary>
        /// EnabledFields is read from the element the reader is on; a missing attribute gives an
        /// empty list.
        /// </summary>
        public void ReadDataOnly(object options, XmlReader reader, params string[] filter)
        {
            if (options is AldaVio.Configuration.ComponentModel.Options)
                ((AldaVio.Configuration.ComponentModel.Options)options).ReadEnabledValues(reader.GetAttribute("EnabledFields"));

            foreach (PropertyInfo pi in options.GetType().GetProperties())
            {
                var attr = ComponentModel.SaveRuleAttribute.GetAttribute(pi);
                if (filter.Length > 0 && filter.FirstOrDefault(f => f == pi.Name) != null) continue;
                if (attr != null && attr.Ignore) continue;

                Read(reader, attr, options, pi);
            }
        }

        private void Read(XmlReader reader, ComponentModel.SaveRuleAttribute attr, object options, PropertyInfo pi)
        {
            if (attr != null && attr.Rule == ComponentModel.SaveRule.Collection)
            {
                if (reader.ReadToFollowing(pi.Name))
                {
                    XmlReader subReader = reader.ReadSubtree();

                    IList list = (IList)pi.GetValue(options, null);
                    Type type = attr.ChildType;

                    // Without ChildType, the list's existing items are refreshed in order, each
                    // from the next element named after its runtime type. With ChildType, a new
                    // item is created from every matching child and appended to the list as it
                    // stands.
                    if (type == null)
                    {
                        foreach (var value in list)
                        {
                            if (subReader.ReadToFollowing(value.GetType().Name)) 
                                ReadDataOnly(value, subReader);
                        }
                    }
                    else
                    {
                        while (subReader.ReadToFollowing(type.Name))
                        {
                            if (type == typeof(string))
                            {
                                string val = reader.GetAttribute("Value");
                                list.Add(val);
                            }
                            else
                            {
                                // ChildType needs a parameterless constructor here.
                                var value = Activator.CreateInstance(type);
                                ReadDataOnly(value, subReader);
                                list.Add(value);
                            }
                        }
                    }
                }
            }
            else if (attr != null && attr.Rule == ComponentModel.SaveRule.NestedOptions)
            {
                if (reader.ReadToFollowing(pi.Name))
                {
                    // The subtree reader starts before the element, so ReadToFollowing moves it
                    // onto the element and its attributes become readable.
                    XmlReader subReader = reader.ReadSubtree();
                    subReader.ReadToFollowing(pi.Name);
                    ReadDataOnly(pi.GetValue(options, null), subReader);
                }
            }
            else
            {
                // Read returns null when nothing is stored, and the property then keeps its
                // current value.
                object val = Read(pi, reader);
                if(val != null) pi.SetValue(options, val, null);
            }
        }

        private void Write(XmlWriter writer, Credentials credentials)
        {
            if (credentials == null) return;

            writer.WriteAttributeString("Domain", credentials.Domain);
            writer.WriteAttributeString("UserName", credentials.UserName);
            // With encoding on, the password is stored as its UTF-8 bytes in Base64, so "abc" is
            // written as "YWJj".
            writer.WriteAttributeString("Password", UsePasswordEncryption ? Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.Password)) : credentials.Password);
        }

        private void Write(XmlWriter writer, IList collection, bool onlyEnabled)
        {
            foreach (var value in collection)
            {
                var type = value.GetType();

                // Each item's element is named by its runtime type, which is how the reading side
                // finds items.
                writer.WriteStartElement(type.Name);

                if(type == typeof(string))
                    writer.WriteAttributeString("Value", (string)value);
                else
                {
                    var enabled = onlyEnabled && value is Configuration.ComponentModel.Options ? ((Configuration.ComponentModel.Options)value).ObtainEnabledValues() : null;
                    WriteDataOnly(value, writer, enabled);
                }

                writer.WriteEndElement();
            }
        }

        private void Write(XmlWriter writer, string key, object value)
        {
            if (value == null) return;

            string str;

            // Colours are written by name and dates as yyyy-MM-dd with no time part. Enums are
            // written as their integer, so the stored data does not depend on member names.
            // Everything else goes through ToString.
            if (value is System.Drawing.Color)
                str = ((System.Drawing.Color)value).Name;
            else if (value is DateTime)
                str = ((DateTime)value).ToString("yyyy-MM-dd");
            else if (value is Enum)
                str = ((int)value).ToString();
            else
                str = value.ToString();

            writer.WriteAttributeString(key, str);
        }

        private object Read(PropertyInfo pi, XmlReader reader)
        {
            // The attribute named after the property; Credentials are read from fixed attribute
            // names below instead.
            string val = reader.GetAttribute(pi.Name);
            bool isCredentials = pi.PropertyType == typeof(Credentials);

            if (String.IsNullOrEmpty(val) && !isCredentials) return null;
            // Credentials need both a stored user name and password; otherwise the property is
            // left unchanged.
            if (isCredentials && (String.IsNullOrEmpty(reader.GetAttribute("UserName")) || String.IsNullOrEmpty(reader.GetAttribute("Password")))) return null;

            if (isCredentials)
                return new Credentials(reader.GetAttribute("Domain"), reader.GetAttribute("UserName"), UsePasswordEncryption ? Base64Decrypt(reader.GetAttribute("Password")) : reader.GetAttribute("Password"));
            // Enums are stored as integers, so the number is parsed back.
            if (pi.PropertyType.IsEnum)
                return Int32.Parse(val);
            // Compares case-insensitively with "True", so any other text gives false.
            if (pi.PropertyType == typeof(bool))
                return String.Compare(Boolean.TrueString, val, true) == 0;
            if (pi.PropertyType == typeof(Uri))
                return new Uri(val);
            if (pi.PropertyType == typeof(System.IO.FileInfo))
                return new System.IO.FileInfo(val);
            // A colour without a name is written as its ARGB in hexadecimal, as Color.Name gives it.
            int argb;
            if (pi.PropertyType == typeof(System.Drawing.Color))
                return Int32.TryParse(val, System.Globalization.NumberStyles.HexNumber, null, out argb) ? System.Drawing.Color.FromArgb(argb) : System.Drawing.Color.FromName(val);

            // Other types go through Convert.ChangeType with the current culture, which throws
            // when the text does not convert.
            return Convert.ChangeType(val, pi.PropertyType);
        }

        /// <summary>
        /// Text that is not valid Base64, such as a password stored in plain text, is returned as
        /// it is.
        /// </summary>
        private string Base64Decrypt(string value)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(value));
            }
            catch(FormatException)
            {
                return value;
            }
        }

        /// <summary>
        /// Checked on each write and read of Credentials, so with no value set the current
        /// RecoveryOptions setting applies.
        /// </summary>
        public bool UsePasswordEncryption
        {
            get
            {
                return _usePasswordEncyption ?? Config.Query<RecoveryOptions>().UsePasswordEncryption;
            }
            set
            {
                _usePasswordEncyption = value;
            }
        }
    }
}
