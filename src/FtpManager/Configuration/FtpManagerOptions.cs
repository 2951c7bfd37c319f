using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.DownloadManager.Configuration;

namespace AldaVio.FtpManager.Configuration
{
    /// <summary>
    /// Настройки для ftp менеджера
    /// </summary>
    [Options(
         ShortName = "FtpManagerOptions.ShortName",
         LongName = "FtpManagerOptions.LongName",
         Category = "FtpManagerOptions.Category")]
    public sealed class FtpManagerOptions : Options
    {
        /// <summary>
        /// Инициализирует экземпляр объекта <see cref="FtpManagerOptions"/>
        /// </summary>
        public FtpManagerOptions()
        {
            // Only keep-alive is off by default; passive mode and both column options start
            // enabled.
            KeepAlive = false;
            UsePassive = AllowResizeColumns = AllowRegroupColumns = true;

            Timeout = Timeout.Sec10;
            DownloadAction = FtpDownloadAction.SwitchToManager;
            RetryMode = RetryMode.Retry3;
            // Flags value, so several columns can be visible at once; by default only the type and
            // size columns are shown.
            ExplorerColumns = ExplorerColumns.Type | ExplorerColumns.FileSize;
            // Stored as a code page number rather than an Encoding object, so the setting stays a
            // plain integer that the encoding combo box edits.
            Encoding = 1251;
        }

        /// <summary>
        /// Получает и устанавливает время ожидания
        /// </summary>
        [Editor("FtpManagerOptions.Timeout")]
        public Timeout Timeout { get; set; }

        /// <summary>
        /// Получает и устанавливает кодировку
        /// </summary>
        [Editor("FtpManagerOptions.Encoding", Editor = PropertyEditor.EncodingComboBox)]
        public int Encoding { get; set; }

        /// <summary>
        /// Получает и устанавливает использование пассивного режима
        /// </summary>
        [Editor("FtpManagerOptions.UsePassive")]
        public bool UsePassive { get; set; }

        /// <summary>
        /// Получает и устанавливает использование постоянного подключения
        /// </summary>
        [Editor("FtpManagerOptions.KeepAlive")]
        public bool KeepAlive { get; set; }

        /// <summary>
        /// Получает и устанавливает повторные попытку скачивания
        /// </summary>
        [Editor("FtpManagerOptions.RetryMode")]
        public RetryMode RetryMode { get; set; }

        /// <summary>
        /// Получает и устанавливает действие выполняемое после открытия ссылки на скачивание
        /// </summary>
        [Editor("FtpManagerOptions.DownloadAction")]
        public FtpDownloadAction DownloadAction { get; set; }

        /// <summary>
        /// Получает и устанавливает возможность изменения размеров столбцов
        /// </summary>
        [Editor("FtpManagerOptions.AllowResizeColumns")]
        public bool AllowResizeColumns { get; set; }

        /// <summary>
        /// Получает и устанавливает возможность перестановки столбцов
        /// </summary>
        [Editor("FtpManagerOptions.AllowRegroupColumns")]
        public bool AllowRegroupColumns { get; set; }

        /// <summary>
        /// Получает и устанавливает видемость столбцов
        /// </summary>
        [Editor("FtpManagerOptions.ExplorerColumns", Editor = PropertyEditor.FlagsEditor, ColSpan = true, Height = 50)]
        public ExplorerColumns ExplorerColumns { get; set; }
    }
}
