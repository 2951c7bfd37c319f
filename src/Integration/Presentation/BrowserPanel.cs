using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using AldaVio.Configuration.ComponentModel;
using AldaVio.Startup.Resources;

namespace AldaVio.Integration.Presentation{
    /// <summary>
    /// The editor of IntegrationOptions.Integrations: one row per registered browser integration
    /// with its state and the buttons that install, uninstall and repair it
    /// </summary>
    public sealed class BrowserPanel:UserControl, IEditor{
        private readonly TableLayoutPanel table;
        private List<IntegrationAddin> integrations;

        /// <summary>
        /// Creates a new instance of the BrowserPanel class
        /// </summary>
        public BrowserPanel(){
            table = new TableLayoutPanel();
            table.ColumnCount = 3;
            table.ColumnStyles.Add( new ColumnStyle( SizeType.AutoSize ) );
            table.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100 ) );
            table.ColumnStyles.Add( new ColumnStyle( SizeType.AutoSize ) );
            table.Dock = DockStyle.Fill;
            Controls.Add( table );
        }

        /// <summary>
        /// The rows wrap their text to the width they get, so the panel takes the height of the rows
        /// as laid out (Mono sizes an auto-sized table for unwrapped text).
        /// </summary>
        protected override void OnLayout( LayoutEventArgs e ){
            base.OnLayout( e );
            Height = table.Controls.Cast<Control>().Select( c => c.Bottom + c.Margin.Bottom ).DefaultIfEmpty().Max();
        }

        public PropertyInfo RelatedProperty{
            get;
            set;
        }

        /// <summary>
        /// The integrations are the only choices and come with the value.
        /// </summary>
        public void SetStandardValues( object value ){
        }

        /// <summary>
        /// Gets or sets the list of registered integrations; setting it builds one row for each
        /// </summary>
        public object Value{
            get{
                return integrations;
            }
            set{
                integrations = (List<IntegrationAddin>)value;
                table.Controls.Clear();
                table.RowCount = 0;
                foreach ( IntegrationAddin addin in integrations ){
                    AddRow( addin );
                }
            }
        }

        /// <summary>
        /// Install, uninstall and repair act at once, so the list itself never changes.
        /// </summary>
        public bool IsDirty{
            get{
                return false;
            }
        }

        public event EventHandler<EditorEventArgs> ValueChanged;

        private void AddRow( IntegrationAddin addin ){
            // Two table rows: name and state beside the buttons, the description below them.
            int row = table.RowCount;
            table.RowCount += 2;

            PictureBox image = new PictureBox();
            image.Image = addin.BrowserImage;
            image.SizeMode = PictureBoxSizeMode.AutoSize;
            table.Controls.Add( image, 0, row );
            table.SetRowSpan( image, 2 );

            Label name = new Label();
            name.AutoSize = true;
            name.Anchor = AnchorStyles.Left;
            table.Controls.Add( name, 1, row );

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.WrapContents = false;
            Button install = AddButton( buttons, "Integration.Install" );
            Button uninstall = AddButton( buttons, "Integration.Uninstall" );
            Button repair = AddButton( buttons, "Integration.Repair" );
            table.Controls.Add( buttons, 2, row );

            Label description = new Label();
            description.AutoSize = true;
            description.MaximumSize = new Size( 500, 0 );
            description.Text = StringTable.GetString( addin.Description );
            table.Controls.Add( description, 1, row + 1 );
            table.SetColumnSpan( description, 2 );

            Action refresh = () => {
                bool available = addin.Addin.IsAvailable();
                bool installed = available && addin.Addin.IsInstalled();
                string state = !available ? "Integration.NotAvailable" : installed ? "Integration.Installed" : "Integration.NotInstalled";
                name.Text = addin.BrowserName + " (" + StringTable.GetString( state ) + ")";
                install.Enabled = available && !installed;
                uninstall.Enabled = installed;
                repair.Enabled = installed;
            };
            install.Click += ( o, e ) => { addin.Addin.Install(); refresh(); };
            uninstall.Click += ( o, e ) => { addin.Addin.Uninstall(); refresh(); };
            repair.Click += ( o, e ) => { addin.Addin.Repair(); refresh(); };
            refresh();
        }

        private static Button AddButton( FlowLayoutPanel buttons, string textKey ){
            Button button = new Button();
            button.AutoSize = true;
            button.Text = StringTable.GetString( textKey );
            buttons.Controls.Add( button );
            return button;
        }
    }
}
