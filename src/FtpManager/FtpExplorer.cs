/*
 * Fetches an FTP directory listing and feeds the parsed entries to an IExplorer view while logging
 * progress. The shared instance keeps the current location, log, view and request. ListDirectory
 * stores them and hands Process to AsParallel; Process sends LIST, splits the reply into rows and
 * passes each row through ListingParser between StartListing and FinishListing. Failures clear the
 * view, report the error and retry, unless the request was cancelled by Abort. ListingParser reads
 * Unix-style and Windows-style rows into FileNode objects.
 */
using System;
namespace AldaVio.FtpManager
{
    using Core.Runtime;

    using AldaVio.Logging;
    using AldaVio.Startup;
    using AldaVio.Startup.Resources;

    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Text;

    using System.Collections.Generic;
    using System.Globalization;
    using AldaVio.Configuration;
    using AldaVio.FtpManager.Configuration;
    using AldaVio.Core;
    using AldaVio.HostManager.Configuration;
    using AldaVio.Core.Network;
    public sealed class FtpExplorer : Parallel
    {
        static FtpExplorer _instance;
        private FtpExplorer()
        {
        }


        public Uri ListParentDirectory()
        {
            if (HasParent)
            {

                DirectoryProperties properties = new DirectoryProperties();
                properties.Credentials = Properties.Credentials;

                string current = Properties.Uri.ToString();
                properties.Uri = new Uri(current.Substring(0, current.Trim('/').LastIndexOf("/")));
              
                Properties = properties;

                ListDirectory(Properties, Log, Explorer);
                return Properties.Uri;
            }
            return null;
        }

        public void Refresh()
        {
            if (Properties != null)
                ListDirectory(Properties, Log, Explorer);
        }

        /// <summary>
        /// The retry count is reset first so each new listing gets the full retry budget. The
        /// arguments are stored before Process runs because Process reads them from these
        /// properties.
        /// </summary>
        public void ListDirectory(DirectoryProperties properties, ILog log, IExplorer explorer)
        {
            Reset();

            this.Log = log;
            this.Explorer = explorer;
            this.Properties = properties;
            this.Explorer.Clear();

            AsParallel(delegate
            {
                Process();
            });
        }

        private void Reset()
        {
            this.RetryCount = 0;
        }

        /// <summary>
        /// Makes one listing attempt; Request is kept in a property so Abort can cancel it while
        /// the response is pending.
        /// </summary>
        private void Process()
        {
            try
            {
                IsWorking = true;
                // WebRequest.Create picks the request type from the URI scheme, so the cast fails
                // for non-ftp addresses and the exception lands in the catch block.
                Request = (FtpWebRequest)WebRequest.Create(Properties.Uri);
                Request.UsePassive = Config.Query<FtpManagerOptions>().UsePassive;
                Request.KeepAlive = Config.Query<FtpManagerOptions>().KeepAlive;
                Request.Method = "LIST";
                Request.Timeout = (int)Config.Query<FtpManagerOptions>().Timeout;

                if (Properties.Credentials != null)
                    Request.Credentials = Properties.Credentials;

                Log.AddEntry(LogEntryType.Information, StringTable.GetString("Explorer.Timeout", Request.Timeout));
                Log.AddEntry(LogEntryType.Information, StringTable.GetString("Explorer.Connecting", Properties.Uri));
                Log.AddEntry(LogEntryType.Information, StringTable.GetString("Explorer.Method", Request.Method));

                using (FtpWebResponse response = (FtpWebResponse)Request.GetResponse())
                {

                    Log.AddEntry(LogEntryType.Information, response.BannerMessage);
                    Log.AddEntry(LogEntryType.Information, response.WelcomeMessage);
                    Log.AddEntry(LogEntryType.Warning, response.StatusDescription);

                    //  We parse all Explorer data here

                    ListingParser parser = new ListingParser(Properties.Uri);
                    using (StreamReader stream = new StreamReader(response.GetResponseStream(),  Encoding.GetEncoding(Config.Query<FtpManagerOptions>().Encoding)))
                    {
                        string streamValue = stream.ReadToEnd();
                        Log.AddEntry(LogEntryType.Verbose, streamValue);
                        // Splitting on CR and LF separately leaves empty strings between them,
                        // which RemoveEmptyEntries drops, so "a\r\nb" gives two rows and both CRLF
                        // and bare LF endings work.
                        string[] rows = streamValue.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        Explorer.StartListing(rows.Length);

                        foreach (string row in rows)
                        {
                            // Rejected rows give null, which ListNode ignores; LastError is reset
                            // by every Parse call, so it describes this row only.
                            Explorer.ListNode(parser.Parse(row));
                            if (parser.LastError != null)
                                Log.AddEntry(LogEntryType.Error, parser.LastError.ToString());
                        }
                    }

                    Explorer.FinishListing();

                    Log.AddEntry(LogEntryType.Important, response.StatusDescription);
                    if (!string.IsNullOrEmpty(response.ExitMessage))
                        Log.AddEntry(LogEntryType.Important, response.ExitMessage);
                }
            }
            catch (Exception ex)
            {
                Log.AddEntry(LogEntryType.Error, ex.Message);
                Explorer.Clear();
                Explorer.ListError(ex.Message);
                // RequestCanceled comes from Abort, so that case is shown in the view but is
                // neither logged as a fault nor retried.
                if (!(ex is WebException) || (ex as WebException).Status != WebExceptionStatus.RequestCanceled)
                {
                    AldaVio.Startup.ExceptionHandling.ExceptionManager.Log(ex);

                    // With RetryMode 2, the first and second failures pass 0 < 2 and 1 < 2 and
                    // retry, and the third finds 2 < 2 false, so there are three attempts in all.
                    int RetryMode = (int)Config.Query<FtpManagerOptions>().RetryMode;
                    if (RetryCount++ < RetryMode)
                    {
                        Log.AddEntry(LogEntryType.Warning, StringTable.GetString("Explorer.Retry", RetryCount, RetryMode));
                        // Recursive retry that builds a fresh request; since only ListDirectory
                        // resets RetryCount, the count bounds the recursion.
                        Process();
                    }
                }
            }
            finally
            {
                IsWorking = false;
            }
        }

        /// <summary>
        /// Synchronized serializes Abort calls on this instance. A RequestCanceled status raised
        /// here is swallowed, and other WebExceptions are rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Abort()
        {
            try
            {
                if (Request is WebRequest)
                    Request.Abort();
            }
            catch (WebException ex)
            {
                if (ex.Status != WebExceptionStatus.RequestCanceled)
                    throw ex;
            }
        }

        public bool IsWorking
        {
            get;
            private set;
        }


        public ILog Log
        {
            get;
            private set;
        }

        public IExplorer Explorer
        {
            get;
            private set;
        }

        public DirectoryProperties Properties
        {
            get;
            set;
        }

        public bool HasParent
        {
            get { return Properties is DirectoryProperties && Properties.Uri != null && Properties.Uri.LocalPath.Length > 1; }
        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both passed the outer one from each creating an
        /// instance.
        /// </summary>
        public static FtpExplorer Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (typeof(FtpExplorer))
                    {
                        if (_instance == null)
                            _instance = new FtpExplorer();
                    }
                }
                return _instance;
            }
        }

        internal int RetryCount
        {
            get;
            private set;
        }

        internal FtpWebRequest Request
        {
            get;
            private set;
        }
    }
}

namespace AldaVio.FtpManager
{
    using System;
    using System.Globalization;
    using System.IO;

	internal class ListingParser
    {

        Uri currentUri;
        public ListingParser(Uri currentUri)
        {
            this.currentUri = currentUri;
        }

        /// <summary>
        /// Rows under 15 characters give null; rows starting with -, d or l are read as Unix, and
        /// all others as Windows. Exceptions are kept in LastError and yield null.
        /// </summary>
        public FileNode Parse(string value)
        {
            LastError = null;
            try
            {
                if (value.Length < 15)
                    return null;

                if (value.StartsWith("-") || value.StartsWith("d") || value.StartsWith("l"))
                    return ParseUnixListing(value);
                else
                    return ParseWindowsListing(value);
            }
            catch (Exception ex)
            {
                LastError = ex;
                return null;
            }
        }

        /// <summary>
        /// Splits a row like "drwxr-xr-x 2 user group 4096 Jan 15 10:30 my dir" into permissions,
        /// links, owner, group, size, month, day, and year or time, with the remainder as the name,
        /// so names with spaces survive.
        /// </summary>
        private FileNode ParseUnixListing(string line)
        {
            string work = line;
            string path = currentUri.ToString();
            bool isFolder = false;
            bool isLink = false;
            string ctime;
            int year = 0;
            string month = String.Empty;
            string day = String.Empty;
            string extension = String.Empty;
            string[] parts = new string[9];
            try
            {
                // When fewer than eight spaces remain, IndexOf returns -1 and Substring throws,
                // which switches to the fallback below.
                for (int i = 0; i < 8; i++)
                {
                    parts[i] = work.Substring(0, work.IndexOf(" "));
                    work = work.Remove(0, work.IndexOf(" ")).Trim();
                }

                parts[8] = work;
            }
            catch
            {
                // Handles rows without a group column, e.g. "-rw-r--r-- 1 user 123 Jan 15 2020
                // a.txt": parts[3] stays empty and the later tokens fill parts[4] to parts[7]. A
                // throw here reaches Parse.
                work = line;
                for (int i = 0; i < 8; i++)
                {
                    if (i == 3)
                    {
                        parts[i] = string.Empty;
                    }
                    else
                    {
                        parts[i] = work.Substring(0, work.IndexOf(" "));
                        work = work.Remove(0, work.IndexOf(" "));
                    }
                    work = work.Trim();
                }
                parts[8] = work;
            }



            string perms = parts[0];
            // Links count as folders. Only plain files get an extension, taken from the first dot,
            // so "a.tar.gz" gives ".tar.gz".
            if (perms.StartsWith("d"))
            {
                isFolder = true;
            }
            else if (perms.StartsWith("l"))
            {
                isFolder = isLink = true;
            }
            else
            {
                isFolder = isLink = false;
                if (work.IndexOf(".") >= 0)
                    extension = work.Substring(work.IndexOf("."));
            }

            // The value is discarded, but a non-numeric link count throws and the row becomes a
            // LastError.
            int.Parse(parts[1]);
            long size;
            long.TryParse(parts[4], out size);

            month = parts[5];
            day = parts[6];

            int hours = 0; int minutes = 0;
            if (parts[7].IndexOf(":") == -1)
            {
                year = int.Parse(parts[7]);
            }
            else
            {
                
                year = DateTime.Now.Year;
                hours = int.Parse(parts[7].Substring(0, parts[7].IndexOf(":")));
                minutes = int.Parse(parts[7].Substring(parts[7].IndexOf(":") + 1));
               
            }

            string name = work;


            if (isLink)
            {
                int pointsto;
                // For "link -> /target", the name stops before the space preceding the arrow and
                // the target starts after "-> ". The URI then points at the target.
                if ((pointsto = work.IndexOf("->")) != -1)
                {
                    name = work.Substring(0, pointsto - 1);
                    path = Path.Combine(path, work.Substring(pointsto + 3));
                }
                else
                    path = Path.Combine(path, name);
            }
            else
            {
                path = Path.Combine(path, name);
            }


            if (name == "." || name == "..")
                return null;

            ctime = month + " " + day + " " + year;
            DateTime date = DateTime.Parse(ctime, new CultureInfo("en-US"));

            // A time instead of a year, in a month after the current one, is from last year.
            if (parts[7].IndexOf(":") != -1 && date.Month > DateTime.Now.Month)
                year--;

            // Example: in March 2024, "Nov 20 14:05" becomes 20 November 2023 14:05, and "Jan 15
            // 2020" becomes midnight on 15 January 2020.
            date = new DateTime(year, date.Month, date.Day, hours, minutes, 0);

            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri))
                return new FileNode() { FileName = name, FileUri = uri, IsDirectory = isFolder, FileExtension = extension, Size = size, ChangeDate = date };

            return null;

        }



        /// <summary>
        /// Reads a fixed-column row such as "01-15-24  10:30AM       &lt;DIR&gt;          folder".
        /// Month, day and year start at columns 0, 3 and 6, hour and minute at 10 and 13, and AM or
        /// PM at 15. After that comes &lt;DIR&gt; or a size, followed by the name.
        /// </summary>
        private FileNode ParseWindowsListing(string line)
        {
            string work = line;
            string month = work.Substring(0, 2);
            string day = work.Substring(3, 2);
            string year = work.Substring(6, 2);
            string hour = work.Substring(10, 2);
            string minute = work.Substring(13, 2);
            string meridian = work.Substring(15, 2);

            work = work.Substring(17).Trim();

            long size = 0; bool isFolder = false;

            if (work.StartsWith("<DIR>"))
            {
                isFolder = true;
                size = 0;
                work = work.Substring(5).Trim();
            }
            else
            {
                isFolder = false;
                long.TryParse(work.Split(' ')[0], out size);
                work = work.Substring(work.Split(' ')[0].Length).Trim();
            }

            string name = work;

            // Two-digit years up to 49 map to the 2000s and all others to the 1900s, e.g. "09"
            // gives 2009, "24" gives 2024 and "98" gives 1998.
            if (string.CompareOrdinal(year, "50") < 0)
                year = "20" + year;
            else
                year = "19" + year;

            int hours = 0;
            int.TryParse(hour, out hours);
            // Gives 24-hour time, ignoring case: "12:15AM" yields 0, "12:15PM" yields 12 and
            // "03:00PM" yields 15.
            hours = hours % 12 + ((string.Compare(meridian, "PM", true) == 0) ? 12 : 0);

            DateTime ctime;
            // On a date mismatch, ctime stays DateTime.MinValue, so only the time is kept, on 1
            // January of year 1.
            DateTime.TryParseExact(
                month + " " + day + " " + year, "MM dd yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None,
                out ctime
                );

            int minutes;
            int.TryParse(minute, out minutes);
            ctime = new DateTime(ctime.Year, ctime.Month, ctime.Day, hours, minutes, 0);

            string path;
            // Exceptions from Path.Combine or FileInfo, such as invalid name characters, drop the
            // row without setting LastError. FileInfo takes the extension from the last dot, so
            // "a.tar.gz" gives ".gz".
            if (TryPathCombine(currentUri.ToString(), name, out path))
            {
                Uri uri;
                Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uri);
                FileInfo info;
                if (TryParseFileInfo(name, out info))
                    return new FileNode() { FileName = name, FileUri = uri, IsDirectory = isFolder, FileExtension = info is FileInfo ? info.Extension : string.Empty, ChangeDate = ctime, Size = size };
            }

            return null;
        }

        private bool TryPathCombine(string dir, string file, out string path)
        {
            path = null;
            try
            {
                path = Path.Combine(dir, file);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool TryParseFileInfo(string fileName, out FileInfo info)
        {
            info = null;
            try
            {
                info = new FileInfo(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Exception LastError
        {
            get;
            set;
        }
    }
}
