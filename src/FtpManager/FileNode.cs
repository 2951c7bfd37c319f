/*
 * Holds one parsed directory-listing entry: name, extension, full URI, directory flag, change date
 * and size. ListingParser fills it, and the presentation Explorer turns it into a grid row.
 */
using System;
namespace AldaVio.FtpManager
{
    public sealed class FileNode
    {
        public FileNode()
        {
        }

        public string FileName
        {
            get;
            set;
        }

        public string FileExtension
        {
            get;
            set;
        }

        public Uri FileUri
        {
            get;
            set;
        }

        public bool IsDirectory
        {
            get;
            set;
        }

        public DateTime ChangeDate
        {
            get;
            set;
        }

        public long Size
        {
            get;
            set;
        }

    }
}
