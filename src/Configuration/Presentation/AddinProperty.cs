/*
 * Pairs a display name with callbacks: one supplies a value, the other takes and returns an
 * enabled flag.
 */
using System;

namespace AldaVio.Configuration.Presentation {
    public sealed class AddinProperty {
        public AddinProperty() {
        }

        public string Name { get; set; }
        public Func<object> GetValueCallBack { get; set; }
        public Func<bool, bool> EnableCallBack { get; set; }
    }
}
