/*
 * Looks up localized text by key from XML string tables. On first use, the table for the
 * configured language comes from an embedded resource, else from a .wsresx file beside the
 * executable or in its Resources folder, else from the embedded en-US resource. An empty entry
 * falls back to a separately loaded en-US table, and an unknown key returns itself. Each table and
 * the language are built once under a lock and then read without one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace AldaVio.Startup.Resources
{
    public static class StringTable
    {
        /// <summary>
        /// Current-language table, filled only inside InitializeDictionary before loaded is set.
        /// </summary>
        static Dictionary<string, string> strings;
        static Dictionary<string, string> defaultStrings;
        static object syncRoot = new object();
        // Set once strings is filled; until then other threads wait for the lock.
        static volatile bool loaded;
        static string _language;

        public static string GetString(string key, params object[] args)
        {
            InitializeDictionary();

            string stringValue;
            // A leading $ is ignored, so $Title and Title find the same entry.
            stringValue = strings.TryGetValue(key.TrimStart('$'), out stringValue) ? stringValue : key;

            // Unknown keys already came back as themselves, so this fallback runs only for an
            // entry with an empty or missing Value, or for an empty key.
            if (String.IsNullOrEmpty(stringValue))
            {
                ReadDefaultStrings();
                stringValue = defaultStrings.TryGetValue(key.TrimStart('$'), out stringValue) ? stringValue : key;
            }

            if (args.Length == 0)
                return stringValue;

            // Literal backslash-r-backslash-n text becomes a real line break, but only when format
            // arguments are given.
            return String.Format(stringValue.Replace(@"\r\n", "\r\n"), args);
        }

        static void InitializeDictionary()
        {
            if (!loaded)
            {
                lock (syncRoot)
                {
                    // Rechecking inside the lock stops a thread that waited from loading the table
                    // a second time.
                    if (strings == null)
                    {
                        strings = new Dictionary<string, string>();
                        // ReadFromResource fills strings directly, so on a miss the fallbacks
                        // below start from the same empty table.
                        if (!ReadFromResource(Language))
                        {
                            FileInfo fi = GetFileForCulture(Language);
                            if (fi.Exists)
                            {
                                using (XmlReader xr = XmlReader.Create(fi.Open(FileMode.Open), new XmlReaderSettings { CloseInput = true }))
                                    Read(xr, strings);
                            }
                            else
                            {
                                ReadFromResource("en-US");
                            }
                        }
                        loaded = true;
                    }
                }
            }
        }

        static bool ReadFromResource(string resName)
        {
            // For Language de-DE this looks for
            // AldaVio.Startup.Resources.Translations.de-DE.wsresx.
            System.IO.Stream resStream = typeof(StringTable).Assembly.GetManifestResourceStream(string.Format("AldaVio.Startup.Resources.Translations.{0}.wsresx", resName));
            if (resStream != null)
            {
                using (XmlReader xr = XmlReader.Create(resStream))
                    Read(xr, strings);
            }

            return resStream != null;
        }

        static void ReadDefaultStrings()
        {
            if (defaultStrings == null)
            {
                lock (syncRoot)
                {
                    if (defaultStrings == null)
                    {
                        var table = new Dictionary<string, string>();
                        // The en-US resource must be embedded, because a null stream makes
                        // XmlReader.Create throw. The table is shared only once it is full.
                        using (XmlReader xr = XmlReader.Create(typeof(StringTable).Assembly.GetManifestResourceStream("AldaVio.Startup.Resources.Translations.en-US.wsresx")))
                            Read(xr, table);
                        defaultStrings = table;
                    }
                }
            }
        }

        static void Read(XmlReader xr, Dictionary<string, string> dict)
        {
            while (xr.Read())
            {
                if (xr.IsStartElement("String"))
                {
                    // Dictionary.Add throws on a repeated Key, so each file may list a key only
                    // once.
                    dict.Add(xr.GetAttribute("Key"), xr.GetAttribute("Value"));
                }
            }
        }

        static FileInfo GetFileForCulture(string name)
        {
            FileInfo fi = new FileInfo(Path.Combine(Application.StartupPath, name + ".wsresx"));
            // The startup folder takes precedence; the Resources path is returned even if it is
            // missing, and the caller checks Exists.
            if (fi.Exists)
                return fi;
            return new FileInfo(Path.Combine(Application.StartupPath, Path.Combine("Resources", name + ".wsresx")));
        }

        public static string Language
        {
            get
            {
                if (_language == null)
                {
                    lock (typeof(StringTable))
                    {
                        if (_language == null)
                        {
                            _language = AldaVio.Configuration.Config.Query<AldaVio.Workspace.Configuration.WorkspaceOptions>().Language;
                            // neutral means follow the thread's UI culture, which gives a tag such
                            // as en-GB.
                            _language = _language == "neutral" ? Thread.CurrentThread.CurrentUICulture.IetfLanguageTag : _language;
                        }
                    }
                }

                return _language;
            }
        }
    }
}
