using System.Collections.Generic;

using AldaVio.Configuration.ComponentModel;
using AldaVio.FtpManager.Presentation;

namespace AldaVio.FtpManager.Configuration
{
    /// <summary>
    /// FTP Действия с историей настройки
    /// </summary>
    [Options(
         ShortName = "ExplorerHistoryOptions.ShortName",
        LongName = "ExplorerHistoryOptions.LongName",
        Category = "ExplorerHistoryOptions.Category")]
    public sealed class ExplorerHistoryOptions : Options
    {
        /// <summary>
        /// Инициализирует экземпляр объекта <see cref="ExplorerHistoryOptions"/>
        /// </summary>
        public ExplorerHistoryOptions()
        {
            // These defaults apply to a new instance; values read back from saved settings are
            // expected to replace them.
            HistorySize = HistorySize.Size100;
            HistorySaveRule = HistorySaveRule.OnlyDifferentLinks;
            // Starts empty rather than null so the history editor and the collection save rule
            // always have a list to work with.
            History = new List<HistoryItem>();
        }

        /// <summary>
        /// Получает и устанавливает размер истории
        /// </summary>
        [Editor("ExplorerHistoryOptions.HistorySize")]
        public HistorySize HistorySize { get; set; }

        /// <summary>
        /// Получает и устанавливает правило сохранения при закрытии
        /// </summary>
        [Editor("ExplorerHistoryOptions.HistorySaveRule")]
        public HistorySaveRule HistorySaveRule { get; set; }

        /// <summary>
        /// Получает и устанавливает историю
        /// </summary>
        [Editor(
            "ExplorerHistoryOptions.History",
            ControlType = typeof(HistoryList),
            Editor = PropertyEditor.Custom,
            ColSpan = true, Height = 140)]
        [SaveRule(Rule = SaveRule.Collection, ChildType = typeof(HistoryItem))]
        public List<HistoryItem> History { get; set; }
    }
}
