/*
 * Holds a registered item's id, names, category, hidden flag and Options instance. Its constructor
 * and the instance property are internal to the assembly.
 */
using System;

namespace AldaVio.Configuration.ComponentModel {
    public sealed class RegistrationInfo {
        internal RegistrationInfo() {
        }
        public Guid Id { get; set; }
        public string Category { get; set; }
        public string LongName { get; set; }
        public string ShortName { get; set; }
        public bool Hidden { get; set; }
        internal Options Instance { get; set; }
    }
}
