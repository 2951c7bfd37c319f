/*
 * Reads and writes per-user registry values. Option values go to the Settings subkey under KEY,
 * and the startup path goes to KEY itself. A version value in Settings records that options have
 * been saved.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace AldaVio.Configuration
{
    internal static class ApplicationRegistry
    {
        private const string KEY = @"HKEY_CURRENT_USER\Software\Youtube Video Captor";
        public static string KeyName { get { return KEY + @"\Settings";} }

        public static void SetValue(string key, object value)
        {
            Registry.SetValue(KeyName, key, value);  
        }

        public static T GetValue<T>(string key, T defaultValue)
        {
            // Registry.GetValue returns defaultValue when the value name is missing and null when
            // the key is missing, so both cases yield defaultValue. A stored string "True" read as
            // bool comes back as true.
            object ret = Registry.GetValue(KeyName, key, defaultValue);
            if (ret != null)
                return (T)Convert.ChangeType(ret, typeof(T));
            return defaultValue;
        }

        public static void SetStartupPath()
        {
            Registry.SetValue(KEY, "StartupPath", Application.ExecutablePath);
        }

        /// <summary>
        /// Sets the value IsKeyExists looks for, so that the saved options are read from then on.
        /// </summary>
        public static void SetKeyExists()
        {
            // The value name is the last segment of KEY, the same name IsKeyExists queries, and
            // its data is the version.
            SetValue(KEY.Substring(KEY.LastIndexOf('\\') + 1), VersionData.Version);
        }

        public static bool IsKeyExists()
        {
            return GetValue<string>("Youtube Video Captor", null) != null;
        }
    }
}
