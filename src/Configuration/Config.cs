/*
 * Holds one shared set of option objects and moves them between memory and an XML file whose
 * folder, text encoding and error handling are all read from ApplicationRegistry. Register records
 * each option type under a Guid, and Query hands out one cached instance per Guid, filling it from
 * the file the first time it is asked for. Register must run for a type before Query is called for
 * it. Save writes every cached instance into one Configuration element. When loading or saving
 * fails, the stored error actions choose between a default folder, a folder-picker dialog, or
 * leaving things as they are.
 */
using System;
using System.Linq;
using System.Text;
using AldaVio.Configuration.ComponentModel;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AldaVio.Configuration.Presentation;
using System.Windows.Forms;
using AldaVio.Startup.Resources;
using AldaVio.Properties;

namespace AldaVio.Configuration
{
    public static class Config
    {
        /// <summary>
        /// Cache of instances already handed out by Query, keyed by type id; Save writes exactly
        /// these values.
        /// </summary>
        internal static Dictionary<Guid, Options> Options { get; private set; }
        /// <summary>
        /// Every successfully registered option type. Query searches it in insertion order, so if a
        /// type is registered twice the first entry wins.
        /// </summary>
        public static List<RegistrationInfo> RegisteredOptions { get; private set; }

        private static object syncRoot = new object();

        private const string FILE_NAME = "config2.xml";

        /// <summary>
        /// Raised only through Update. Because the class is static, the sender is always null.
        /// </summary>
        public static event EventHandler ConfigurationChanged;

        public static void Initialize()
        {
            // Loads RecoveryOptions early, so that type must already be registered.
            Query<RecoveryOptions>();
        }

        public static bool Register<T>() where T : Options, new()
        {
            return Register(typeof(T));
        }

        /// <summary>
        /// On a static method this locks on the Config type, so Register and Query never run at the
        /// same time as each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool Register(Type type)
        {
            if (RegisteredOptions == null)
            {
                RegisteredOptions = new List<RegistrationInfo>();
            }

            // Types without OptionsAttribute are skipped: nothing is added and the method returns
            // false.
            var attribute = (OptionsAttribute)Attribute.GetCustomAttribute(type, typeof(OptionsAttribute));
            if (attribute != null)
            {
                RegisteredOptions.Add(new RegistrationInfo()
                    {
                        Category = attribute.Category,
                        ShortName = attribute.ShortName,
                        LongName = attribute.LongName,
                        Instance = (Options)Activator.CreateInstance(type),
                        Hidden = attribute.Hidden,
                        Id = TypeId(type)
                    });
            }

            return attribute != null;
        }

        public static T Query<T>() where T : Options, new()
        {
            return (T)Query(TypeId(typeof(T)));
        }

        /// <summary>
        /// Mono gives Guid.Empty for a type without a GuidAttribute, so the id is then made from
        /// the type's full name.
        /// </summary>
        private static Guid TypeId(Type type)
        {
            if (type.GUID != Guid.Empty)
                return type.GUID;
            // MD5 yields 16 bytes, which is exactly the length the Guid(byte[]) constructor needs,
            // so the same type name always maps to the same id.
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(type.FullName)));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static Options Query(Guid key)
        {
            // Created lazily on the first query.
            if (Options == null)
            {
                Options = new Dictionary<Guid, Options>();
            }

            Options instance = null;
            if (!Options.TryGetValue(key, out instance))
            {
                // First throws if no registered type has this id.
                instance = Enumerable.First(RegisteredOptions, i => i.Id == key).Instance;
                // The file is read only once the registry records a successful save. Before that,
                // the instance keeps its constructor defaults and no error handling runs.
                // LoadConfig reports a failure only when the file does not exist.
                if (ApplicationRegistry.IsKeyExists() && !LoadConfig(Path.Combine(ConfigPath, FILE_NAME), instance))
                {
                    instance = ProcessLoadError(instance);
                }
                // The instance is cached whether or not loading succeeded, so a later Query never
                // retries the file.
                Options.Add(key, instance);
            }
            return instance;
        }

        private static bool LoadConfig(string fileName, Options instance)
        {
            FileInfo file = new FileInfo(fileName);
            if (file.Exists)
            {
                // The file is read with the code page stored in ConfigEncoding, the same one Save
                // writes with.
                using (StreamReader stream = new StreamReader(file.FullName, Encoding.GetEncoding(ConfigEncoding)))
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    var serializer = new OptionsSerializer();
                    serializer.Read(instance, reader);
                    return true;
                }
            }
            return false;
        }

        private static Options ProcessLoadError(Options instance)
        {
            // A stored value that matches neither case leaves the instance with its defaults.
            switch (OnLoadErrorAction)
            {
                case OnLoadErrorAction.TryLoadFromDefault:
                    if (LoadConfig(Path.Combine(GetDefaultDirectory().FullName, FILE_NAME), instance))
                    {
                        return instance;
                    }
                    // If the file is missing from the default folder as well, the user is asked
                    // for a folder.
                    return ShowChangePathDialog(instance);
                case OnLoadErrorAction.ShowChangePathDialog:
                    return ShowChangePathDialog(instance);
                default:
                    return instance;
            }
        }

        private static Options ShowChangePathDialog(Options instance)
        {
            var failDialog = new FilePathDialog();
            failDialog.DialogTitle = StringTable.GetString("Config.ChangeFileFolder");
            failDialog.Description = StringTable.GetString("Config.UnableToLoad");
            failDialog.SelectedPath = ConfigPath;
            if (failDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder is stored even if the load that follows fails.
                ConfigPath = failDialog.SelectedPath;

                if (LoadConfig(Path.Combine(failDialog.SelectedPath, FILE_NAME), instance))
                {
                    return instance;
                }
            }
            // Reached on Cancel or when the chosen folder has no file. The path is reset to the
            // default folder and a save is attempted there. Save writes only instances already in
            // the cache; the one being loaded is added by Query after this returns.
            ConfigPath = GetDefaultDirectory().FullName;
            Save();
            return instance;
        }

        public static void Save()
        {
            FileInfo file = new FileInfo(Path.Combine(ConfigPath, FILE_NAME));
            try
            {
                InternalSave(file);
                // The registry is marked only after a write succeeds, and that marker is what lets
                // later queries read the file.
                ApplicationRegistry.SetKeyExists();
            }
            catch (Exception)
            {
                // Any exception from the write lands here. Exceptions thrown by the retry inside
                // ProcessSaveError reach Save's caller.
                ProcessSaveError();
            }
        }

        private static void InternalSave(FileInfo file)
        {
            // Passing false overwrites any existing file instead of appending to it.
            using (var stream = new StreamWriter(file.FullName, false, Encoding.GetEncoding(ConfigEncoding)))
            using (var writer = XmlWriter.Create(stream))
            {
                writer.WriteStartElement("Configuration");
                // The root element carries Version 2, and each cached instance is serialised
                // inside it.
                writer.WriteAttributeString("Version", "2");
                var serializer = new OptionsSerializer();
                foreach (var instance in Options.Values)
                {
                    serializer.Write(instance, writer);
                }
                writer.WriteEndElement();
            }
        }

        private static void ProcessSaveError()
        {
            // Stored value 0 is the default. A value matching neither case leaves the failed save
            // as it is.
            switch (OnSaveErrorAction)
            {
                case OnSaveErrorAction.ShowChangePathDialog:
                    var failDialog = new FilePathDialog();
                    failDialog.DialogTitle = StringTable.GetString("Config.ChangeFileFolder");
                    failDialog.Description = StringTable.GetString("Config.UnableToSave");
                    failDialog.SelectedPath = ConfigPath;
                    if (failDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The new folder is stored before the retry, so later loads look there
                        // too.
                        ConfigPath = failDialog.SelectedPath;
                        InternalSave(new FileInfo(Path.Combine(ConfigPath, FILE_NAME)));
                    }
                    break;
                case OnSaveErrorAction.SaveDefaultLocation:
                    InternalSave(new FileInfo(Path.Combine(GetDefaultDirectory().FullName, FILE_NAME)));
                    break;
            }
        }

        public static DirectoryInfo InitializeDefaultDirectory()
        {
            var directory = GetDefaultDirectory();
            EnsureExists(directory);
            return directory;
        }

        internal static DirectoryInfo GetDefaultDirectory()
        {
            // A fixed subfolder of the user's Personal (documents) folder.
            return new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Youtube Video Captor"));
        }

        internal static void EnsureExists(DirectoryInfo dir)
        {
            // The Downloads subfolder is created only together with a new folder, never added to
            // one that already exists.
            if (!dir.Exists)
            {
                dir.Create();
                dir.CreateSubdirectory("Downloads");
            }
        }

        private static string EncodeFolderPath(string path)
        {
            // A path with no colon is treated as already encoded and returned as it is.
            if (path.IndexOf(':') == -1) return path;
            // The path is lower-cased, and so is each folder path compared against it, so matching
            // ignores case.
            StringBuilder sb = new StringBuilder(path.ToLower());
            List<int> values = new List<int>((int[])Enum.GetValues(typeof(Environment.SpecialFolder)));
            // Sorting in descending numeric order means that when folder paths overlap, the
            // higher-valued member replaces first and the shorter names cannot match afterwards.
            values.Sort((x, y) => y - x);
            foreach (int value in values)
            {
                string name = ((Environment.SpecialFolder)value).ToString();
                string folder = Environment.GetFolderPath((Environment.SpecialFolder)value).ToLower();
                // Folders that resolve to an empty string are skipped, because
                // StringBuilder.Replace throws on an empty search string.
                if (folder.Length > 0)
                {
                    sb.Replace(folder, name);
                }
            }
            return sb.ToString();
        }

        private static string DecodeFolderPath(string path)
        {
            // A colon marks an absolute path that was not encoded.
            if (path.IndexOf(':') != -1) return path;
            StringBuilder sb = new StringBuilder(path);
            foreach (int value in Enum.GetValues(typeof(Environment.SpecialFolder)))
            {
                string name = ((Environment.SpecialFolder)value).ToString();
                sb.Replace(name, Environment.GetFolderPath((Environment.SpecialFolder)value).ToLower());
            }
            return sb.ToString();
        }

        public static void Update()
        {
            OnConfigurationChanged();
        }

        private static void OnConfigurationChanged()
        {
            // Copying the delegate first means a handler removed between the check and the call
            // does not cause a null call.
            var handler = ConfigurationChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        internal static string ConfigPath
        {
            get
            {
                // With no stored value, the default folder's full path is used. Decoding turns a
                // stored encoded value back into an absolute path.
                var registryValue = DecodeFolderPath(ApplicationRegistry.GetValue<string>("ConfigFileLocation", GetDefaultDirectory().FullName));
                // Every read creates the folder if it is missing, so callers can write into it
                // straight away.
                EnsureExists(new DirectoryInfo(registryValue));
                return registryValue;
            }
            set
            {
                // The path is stored encoded, so its special-folder parts are resolved again for
                // whoever reads it.
                ApplicationRegistry.SetValue("ConfigFileLocation", EncodeFolderPath(value));
            }
        }

        internal static OnSaveErrorAction OnSaveErrorAction
        {
            get { return (OnSaveErrorAction)ApplicationRegistry.GetValue<int>("OnSaveErrorAction", 0); }
            set { ApplicationRegistry.SetValue("OnSaveErrorAction", (int)value); }
        }

        internal static OnLoadErrorAction OnLoadErrorAction
        {
            // If nothing is stored, the value 1 is used.
            get { return (OnLoadErrorAction)ApplicationRegistry.GetValue<int>("OnLoadErrorAction", 1); }
            set { ApplicationRegistry.SetValue("OnLoadErrorAction", (int)value); }
        }

        internal static int ConfigEncoding
        {
            // A code page number, defaulting to UTF-8's code page 65001.
            get { return ApplicationRegistry.GetValue<int>("ConfigEncoding", Encoding.UTF8.CodePage); }
            set { ApplicationRegistry.SetValue("ConfigEncoding", value); }
        }
    }
}
