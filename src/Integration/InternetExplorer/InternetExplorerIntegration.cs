using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using AldaVio.Startup.ExceptionHandling;
using AldaVio.Configuration;

namespace AldaVio.Integration.InternetExplorer {
    /// <summary>
    /// Integration into Internet Explorer For Windows
    /// </summary>
    public sealed class InternetExplorerIntegration : IBrowserIntegration {
        private const string REGISTRY_KEY = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\MenuExt\Download in Youtube Video Captor";

        /// <summary>
        /// Creates a new instance of the InternetExplorerIntegration class
        /// </summary>
        public InternetExplorerIntegration() {
        }

        /// <summary>
        /// Retrieves whetherthe application is currently installed
        /// </summary>
        /// <returns>true, if the application is installed; otherwise false</returns>
        public bool IsInstalled() {
            // The key's default value holds the path of the written script page.
            string s = Registry.GetValue(REGISTRY_KEY, null, null) as string;

            if ( s != null ) {
                // The registry entry alone is not enough; the referenced file must also still
                // exist.
                return new FileInfo( s ).Exists;
            }

            return false;
        }

        /// <summary>
        /// Gets whether this intergration is available for installation
        /// </summary>
        public bool IsAvailable() {
            return true;
        }

        /// <summary>
        /// Installs the addin
        /// </summary>
        /// <returns>true, if the installation succeeded; otherwise false</returns>
        public bool Install() {
            string script;

            // The resource name must match the embedded file exactly. A missing resource yields a
            // null stream, and the StreamReader constructor then throws.
            using ( Stream scriptStream = typeof( InternetExplorerIntegration ).Assembly.GetManifestResourceStream( "AldaVio.Integration.InternetExplorer.IntegrationScript.inc" ) ) {
                using ( StreamReader scriptReader = new StreamReader( scriptStream ) ) {
                    // Backslashes are doubled. For example, C:\App\x.exe is inserted as
                    // C:\\App\\x.exe.
                    script = scriptReader.ReadToEnd().Replace( "%LOC%", Application.ExecutablePath.Replace( "\\", "\\\\" ) );
                }
            }

            FileInfo info = new FileInfo( Path.Combine( Config.InitializeDefaultDirectory().FullName, "IEINT.htm" ) );

            // Overwrites any earlier copy, which is what makes Repair work by reinstalling.
            using ( StreamWriter creator = File.CreateText( info.FullName ) ) {
                creator.Write( script );
            }

            // The file is written before the registry points at it.
            Registry.SetValue( REGISTRY_KEY, "", info.FullName );
            Registry.SetValue( REGISTRY_KEY, "contexts", 32 );
            return true;
        }

        /// <summary>
        /// Uninstalls the addin
        /// </summary>
        /// <returns>true, if the uninstallation succeeded; otherwise false</returns>
        public bool Uninstall() {
            try {
                // Strips the hive prefix to get a path relative to HKEY_CURRENT_USER. DeleteSubKey
                // throws when the key is absent, so uninstalling twice logs and returns false.
                Registry.CurrentUser.DeleteSubKey( REGISTRY_KEY.Substring( REGISTRY_KEY.IndexOf( @"\" ) + 1 ) );
            } catch ( Exception ex ) {
                ExceptionManager.Log( ex );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Repairs the installation
        /// </summary>
        /// <returns>true, if the repair succeeded; otherwise false</returns>
        public bool Repair() {
            return Install();
        }
    }
}
