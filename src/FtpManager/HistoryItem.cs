/*
 * Remembers a visited FTP address together with its credentials. It displays as the address text
 * and compares by address alone.
 */
using System;
namespace AldaVio.FtpManager
{
    using AldaVio.Core.Network;

    public sealed class HistoryItem
    {
        public HistoryItem()
        {
        }

        public HistoryItem(Uri url, string userName, string password)
            : this(url, new Credentials(userName, password))
        {
        }

        public HistoryItem(Uri url, Credentials credentials)
        {
            Url = url;
            Credentials = credentials;
        }

        public override string ToString()
        {
            return Url is Uri ? Url.ToString() : string.Empty;
        }

        /// <summary>
        /// Two items with the same Url are equal whatever their credentials, by Uri value equality.
        /// GetHashCode hashes the same Url, so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is HistoryItem && obj != null && (obj as HistoryItem).Url == Url;
        }

        public override int GetHashCode()
        {
            return Url is Uri ? Url.GetHashCode() : 0;
        }

        public Uri Url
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
