/*
 * Declares a renderer that builds a control page for an options object and later applies the edits
 * made on it.
 */
using System.Windows.Forms;

namespace AldaVio.Configuration.ComponentModel
{
    public interface IOptionPageRenderer
    {
        Control QueryOptions(Options optionClass);
        Control RenderOptions(Options optionClass, params string[] filter);
        bool ApplyChanges();
        bool SkipHeader { get; set; }
        bool AllowDefault { get; set; }
    }
}
