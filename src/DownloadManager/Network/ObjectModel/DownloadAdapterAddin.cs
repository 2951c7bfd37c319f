using System;
using System.Drawing;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// A registered adapter: its key, the name and image the adapter combo shows, the link pattern
    /// it serves (null for every link) and the IDownloadAdapter type made for each download.
    /// </summary>
    public class DownloadAdapterAddin
    {
        public DownloadAdapterAddin(string key, string name, Image image, string matchPattern, Type adapterType, object tag)
        {
            Key = key;
            Name = name;
            Image = image;
            MatchPattern = matchPattern;
            AdapterType = adapterType;
            Tag = tag;
        }

        public string Key { get; private set; }
        public string Name { get; private set; }
        public Image Image { get; private set; }
        public string MatchPattern { get; private set; }
        public Type AdapterType { get; private set; }
        public object Tag { get; private set; }
    }
}
