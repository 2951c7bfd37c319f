/*
 * Fills a new T from arguments by reflection. ProcessType maps each lower-cased
 * CommandLineAttribute key to its property, then Parse reads the arguments in order, treating
 * those starting with / or - as switches and the others as values. A bool switch is set at once,
 * while any other switch waits for the next argument as its value, and a value with no waiting
 * switch goes to the default property. Problems are collected in Errors instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AldaVio.Startup.CommandLine
{
    public sealed class CommandLineParser
    {
        public CommandLineParser()
        {
            Errors = new ErrorList();
        }

        public T Parse<T>(string[] args) where T : class, new()
        {
            T properties = new T();
            PropertyInfo defaultFound;
            Dictionary<string, PropertyInfo> switches = ProcessType(typeof(T), out defaultFound);

            PropertyInfo foundProperty = null;
            foreach (string arg in args)
            {
                // Surrounding quotes and spaces are stripped, and an argument that is then empty
                // is skipped.
                string trimmedArg = arg.Trim('\"', ' ');
                if (trimmedArg.Length == 0)
                    continue;
                PropertyInfo switchProperty;
                if ((trimmedArg[0] != '/') && (trimmedArg[0] != '-'))
                {
                    // Example with CommandLineProperties: -log leaves ErrorLog waiting, so a
                    // following a.txt is stored there, while a lone a.txt goes to Url, the
                    // default.
                    foundProperty = foundProperty ?? defaultFound;
                    if (foundProperty == null)
                    {
                        Errors.Add(new SwitchError(trimmedArg, SwitchErrorType.MissingSwitch));
                        continue;
                    }
                    object value = null;
                    try
                    {
                        value = Convert.ChangeType(trimmedArg, foundProperty.PropertyType);
                    }
                    catch
                    {
                        Errors.Add(new SwitchError(trimmedArg, SwitchErrorType.InvalidArgumentType));
                        foundProperty = null;
                        continue;
                    }
                    foundProperty.SetValue(properties, value, null);
                    foundProperty = null;
                    continue;
                }
                // A switch that arrives while another still waits reports MissingValue and is
                // itself dropped, not looked up.
                if (foundProperty != null)
                {
                    Errors.Add(new SwitchError(trimmedArg, SwitchErrorType.MissingValue));
                    foundProperty = null;
                    continue;
                }
                // Lookup is case-sensitive against lower-cased keys, so -url matches but -URL does
                // not.
                if (!switches.TryGetValue(trimmedArg.TrimStart(new char[] { '-', '/' }), out switchProperty))
                {
                    Errors.Add(new SwitchError(trimmedArg, SwitchErrorType.UnrecognizedSwitch));
                    continue;
                }
                if (switchProperty.PropertyType == typeof(bool))
                {
                    switchProperty.SetValue(properties, true, null);
                }
                else
                {
                    foundProperty = switchProperty;
                }
                FoundSwitches = true;
            }
            return properties;
        }

        Dictionary<string, PropertyInfo> ProcessType(Type type, out PropertyInfo defaultProperty)
        {
            Dictionary<string, PropertyInfo> result = new Dictionary<string, PropertyInfo>();
            defaultProperty = null;
            foreach (PropertyInfo pi in type.GetProperties())
            {
                CommandLineAttribute attr = Attribute.GetCustomAttribute(pi, typeof(CommandLineAttribute)) as CommandLineAttribute;
                // Keys that differ only in case make Add throw.
                if (attr != null)
                    result.Add(attr.Key.ToLower(), pi); // all the keys are in lower texts
                // With several Default properties, the last one found wins.
                if (attr != null && attr.Default)
                    defaultProperty = pi;
            }

            return result;
        }

        public ErrorList Errors { get; private set; }

        public bool FoundSwitches { get; private set; }
    }
}
