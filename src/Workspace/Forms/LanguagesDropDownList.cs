using System.IO;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Core.Runtime;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// The languages the string table can load: the embedded en-US and the .wsresx files beside
    /// the program and in its Resources folder.
    /// </summary>
    public sealed class LanguagesDropDownList : DropDownList
    {
        public override void SetStandardValues(object value)
        {
            string resources = Path.Combine(Application.StartupPath, "Resources");
            var files = Directory.GetFiles(Application.StartupPath, "*.wsresx").Concat(Directory.Exists(resources) ? Directory.GetFiles(resources, "*.wsresx") : new string[0]);
            SetItems(new[] { "en-US" }.Concat(files.Select(Path.GetFileNameWithoutExtension)).Distinct().Select(n => new ValuePair<string, object>(n, n)));
        }
    }
}
