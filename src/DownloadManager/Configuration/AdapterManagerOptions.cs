/*
 * Holds one adapter setting: a list of disabled keys, edited by AdapterListEditor and saved as
 * child string elements.
 */
using System.Collections.Generic;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Configuration
{
    [Options(ShortName = "AdapterManagerOptions.ShortName", LongName = "AdapterManagerOptions.LongName", Category = "AdapterManagerOptions.Category")]
    public sealed class AdapterManagerOptions : Options
    {
        public AdapterManagerOptions()
        {
            // Starts empty, so no adapter is excluded and the editor's cast and copy get a list
            // rather than null.
            DisabledAdapters = new List<string>();
        }

        /// <summary>
        /// The keys of the adapters the add-download dialog does not offer.
        /// </summary>
        [Editor("AdapterManagerOptions.DisabledAdapters", Editor = PropertyEditor.Custom, ColSpan = true, ControlType = typeof(AdapterListEditor))]
        [SaveRule(Rule = SaveRule.Collection, ChildType = typeof(string))]
        public List<string> DisabledAdapters { get; set; }
    }
}
