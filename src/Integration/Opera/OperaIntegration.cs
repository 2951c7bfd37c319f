using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using AldaVio.Startup.ExceptionHandling;

namespace AldaVio.Integration.Opera{
    /// <summary>
    /// Integration into Opera Browser
    /// </summary>
    public sealed class OperaIntegration:IBrowserIntegration{
        private const string REGISTRY_KEY = @"HKEY_CURRENT_USER\Software\Opera Software";
        private const string KEY = "Last Directory3";
        private const string MENU_ENTRY = "Item, \"Download in Youtube Video Captor\"=Execute program,\"{0}\",\"%l\"";

        /// <summary>
        /// Creates a new instance of the OperaIntegration class
        /// </summary>
        public OperaIntegration(){
        }

        /// <summary>
        /// Retrieves whetherthe application is currently installed
        /// </summary>
        /// <returns>true, if the application is installed; otherwise false</returns>
        public bool IsInstalled(){
            if ( IsAvailable() ){
                // Checked only after IsAvailable, because DetermineConfigLocation combines
                // OperaPath into a path and needs it non-null.
                return FindMenuEntry( DetermineConfigLocation() );
            }
            return false;
        }

        /// <summary>
        /// Gets whether this intergration is available for installation
        /// </summary>
        public bool IsAvailable(){
            return OperaPath != null;
        }

        /// <summary>
        /// Installs the addin
        /// </summary>
        /// <returns>true, if the installation succeeded; otherwise false</returns>
        public bool Install(){
            // Removes an existing entry first, so repeating Install or Repair does not add a
            // second menu line.
            Uninstall();
            return InstallDefaults();
        }

        private FileInfo GetDefaultFile(){
            return new FileInfo( Path.Combine( OperaPath, @"defaults\standard_menu.ini" ) );
        }

        private bool InstallDefaults(){
            // Returns false when the profile names no menu file or the named file does not exist.
            FileInfo f = DetermineConfigLocation();

            if ( f == null || !f.Exists ){
                return false;
            }

            InsertMenuEntry( f.FullName );
            return true;
        }

        /// <summary>
        /// Checks the per-user profile first, then the profile under the Opera folder. If neither
        /// exists, the shipped default menu file is used. Needs a non-null OperaPath whenever the
        /// per-user profile is missing.
        /// </summary>
        private FileInfo DetermineConfigLocation(){
            FileInfo config = new FileInfo( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), @"Opera\Opera\profile\opera6.ini" ) );

            if ( !config.Exists ){
                config = new FileInfo( Path.Combine( OperaPath, @"profile\opera6.ini" ) );
            }

            if ( config.Exists ){
                return this.ScanConfig( config.FullName );
            } else{
                return this.GetDefaultFile();
            }
        }

        private FileInfo ScanConfig( string config ){
            // Gives null when no "menu configuration=" line exists. The returned path is
            // lowercased along with the key.
            using ( StreamReader sr = File.OpenText( config ) ){
                string line;

                while ( (line = sr.ReadLine()) != null ){
                    if ( line.ToLower().StartsWith( "menu configuration=" ) ){
                        return new FileInfo( line.ToLower().Replace( "menu configuration=", String.Empty ) );
                    }
                }

                return null;
            }
        }

        private void InsertMenuEntry( string fileName ){
            List<String> _lines = new List<String>();
            int? item_start = null;
            int? item_end = null;

            using ( StreamReader sr = File.OpenText( fileName ) ){
                string line;

                while ( (line = sr.ReadLine()) != null ){
                    _lines.Add( line );

                    // Only the first "[link popup menu]" section is used. Its end is the next line
                    // starting with "[".
                    if ( item_start == null && line.ToLower().StartsWith( "[link popup menu]" ) ){
                        item_start = _lines.Count - 1;
                    } else if ( item_start != null && item_end == null && line.StartsWith( "[" ) ){
                        item_end = _lines.Count - 1;
                    }
                }
            }

            if ( item_end != null ){
                // Inserts one line above the next header. For example, with the section at 10 and
                // the next header at 15, the entry lands at index 14. If no following header
                // exists, the entry ends the file.
                _lines.Insert( item_end.Value - 1, String.Format( MENU_ENTRY, Application.ExecutablePath ) );
            } else if ( item_start != null ){
                _lines.Add( String.Format( MENU_ENTRY, Application.ExecutablePath ) );
            }

            this.Write( _lines, fileName );
        }

        private void Write( List<string> lines, string fileName ){
            // File.Create truncates the existing file, so every line must already be in the list.
            using ( StreamWriter sw = new StreamWriter( File.Create( fileName ) ) ){
                foreach ( string s in lines ){
                    sw.WriteLine( s );
                }
            }
        }

        private bool FindMenuEntry( FileInfo fi ){
            // A null location, such as a profile without a menu line, or a missing file counts as
            // not installed.
            if ( fi == null || !fi.Exists ){
                return false;
            }

            string line;

            using ( StreamReader sr = File.OpenText( fi.FullName ) ){
                while ( (line = sr.ReadLine()) != null ){
                    if ( line.StartsWith( "Item, \"Download in Youtube Video Captor\"" ) ){
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uninstalls the addin
        /// </summary>
        /// <returns>true, if the uninstallation succeeded; otherwise false</returns>
        public bool Uninstall(){
            FileInfo fi = this.DetermineConfigLocation();

            // Fails when the profile names no menu file or the file is missing.
            if ( fi == null || !fi.Exists ){
                return false;
            }

            int? index = null;

            List<String> _lines = new List<String>();

            using ( StreamReader sr = File.OpenText( fi.FullName ) ){
                string line;

                while ( (line = sr.ReadLine()) != null ){
                    _lines.Add( line );

                    if ( line.StartsWith( "Item, \"Download in Youtube Video Captor\"" ) ){
                        // Later matches overwrite the index, so only the last matching line is
                        // removed.
                        index = _lines.Count - 1;
                    }
                }
            }

            if ( index != null ){
                _lines.RemoveAt( index.Value );
            } else{
                return false;
            }

            this.Write( _lines, fi.FullName );
            return true;
        }

        /// <summary>
        /// Repairs the installation
        /// </summary>
        /// <returns>true, if the repair succeeded; otherwise false</returns>
        public bool Repair(){
            return Install();
        }

        internal string OperaPath{
            get{
                // Null when the key or value is missing or is not a string, which makes the
                // integration unavailable.
                return Registry.GetValue( REGISTRY_KEY, KEY, null ) as String;
            }
        }
    }
}
