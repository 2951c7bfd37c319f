/*
 * Marks a property as a command-line switch named Key; Default lets a bare value with no pending
 * switch fill that property.
 */
using System;

namespace AldaVio.Startup.CommandLine
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class CommandLineAttribute : Attribute
    {
        public CommandLineAttribute(string key)
        {
            Key = key;
        }

        public override string ToString()
        {
            return Key;
        }

        public string Key { get; private set; }

        public bool Default { get; set; }
    }
}
