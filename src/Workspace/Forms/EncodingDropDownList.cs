using System.Linq;
using System.Text;
using AldaVio.Core.Runtime;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Picks a text encoding; the value is its code page.
    /// </summary>
    public sealed class EncodingDropDownList : DropDownList
    {
        public override void SetStandardValues(object value)
        {
            SetItems(Encoding.GetEncodings().Select(e => new ValuePair<string, object>(e.GetEncoding().EncodingName, e.CodePage)).OrderBy(p => p.Name));
        }
    }
}
