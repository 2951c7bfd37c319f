/*
 * Holds the log's display and filtering settings, with defaults set in the constructor. GridLog
 * reads LoggingMode, ScrollRule, MaxEntry and the colors from it each time an entry is added. The
 * Options and Editor attributes carry keys for its names, category and editor labels.
 */
using AldaVio.Configuration.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Startup.Resources;

namespace AldaVio.Logging.Configuration
{
    [Options(ShortName="LogOptions.ShortName", LongName="LogOptions.LongName", Category="LogOptions.Category")]
    public sealed class LogOptions : Options
    {
        private object syncRoot = new object();

        /// <summary>
        /// Defaults for a new instance: verbose logging, which keeps every entry type, one color
        /// per entry type, number and time columns, and a row cap of Entry500.
        /// </summary>
        public LogOptions()
        {
            LoggingMode = LoggingMode.Verbose;
            InformationColor = Color.Black;
            WarningColor = Color.Blue;
            VerboseColor = Color.Black;
            ErrorColor = Color.Red;
            SuccessColor = Color.Green;
            ImportantColor = Color.Blue;
            BackgroundColor = SystemColors.Window;
            MultilineBackgroundColor = Color.WhiteSmoke;
            LogColumns = LogColumns.Number | LogColumns.Time;
            ScrollRule = LogScroll.Always;
            AllowRegroupColumns = AllowResizeColumns = false;
            MaxEntry = MaxEntry.Entry500;
        }

        [Editor("LogOptions.ScrollRule")]
        public LogScroll ScrollRule { get; set; }
        [Editor("LogOptions.LoggingMode")]
        public LoggingMode LoggingMode { get; set; }
        /// <summary>
        /// GridLog casts this enum to int and uses it as the cap on stored rows. Each line of a
        /// multi-line entry counts as one row.
        /// </summary>
        [Editor("LogOptions.MaxEntry")]
        public MaxEntry MaxEntry { get; set; }
        [Editor("LogOptions.InformationColor")]
        public Color InformationColor { get; set; }
        [Editor("LogOptions.WarningColor")]
        public Color WarningColor { get; set; }
        [Editor("LogOptions.ImportantColor")]
        public Color ImportantColor { get; set; }
        [Editor("LogOptions.SuccessColor")]
        public Color SuccessColor { get; set; }
        [Editor("LogOptions.ErrorColor")]
        public Color ErrorColor { get; set; }
        [Editor("LogOptions.VerboseColor")]
        public Color VerboseColor { get; set; }
        /// <summary>
        /// Background of single-line entries; MultilineBackgroundColor fills every row of an entry
        /// that splits into more than one line.
        /// </summary>
        [Editor("LogOptions.BackgroundColor")]
        public Color BackgroundColor { get; set; }
        [Editor("LogOptions.MultilineBackgroundColor")]
        public Color MultilineBackgroundColor { get; set; }
        [Editor("LogOptions.AllowResizeColumns")]
        public bool AllowResizeColumns { get; set; }
        [Editor("LogOptions.AllowRegroupColumns")]
        public bool AllowRegroupColumns { get; set; }
        [Editor("LogOptions.LogColumns", Editor=PropertyEditor.FlagsEditor, ColSpan=true, Height=60)]
        public LogColumns LogColumns { get; set; }
    }
}
