/*
 * Pairs the FTP address to list with the optional credentials that FtpExplorer attaches to each
 * request for it.
 */
using System;
namespace AldaVio.FtpManager
{
    using Core.Network;
    using System.Runtime.Remoting;

    public sealed class DirectoryProperties
    {
        public DirectoryProperties()
        {
        }

        public Uri Uri
        {
            get;
            set;
        }

        public Credentials Credentials
        {
            get;
            set;
        }
    }



}
