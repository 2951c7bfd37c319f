using System;
using System.Collections.Generic;
using System.Net;

using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.HostManager.Configuration;

namespace AldaVio.DownloadManager
{
    /// <summary>
    /// Предоставляет базовые данные результата анализа
    /// </summary>
    public class AnalysisResult
    {
        /// <summary>
        /// Only code in this assembly can create a result; other code reads what the analyzer fills
        /// in. Which properties are set depends on the flags in Actions.
        /// </summary>
        internal AnalysisResult()
        { }

        /// <summary>
        /// Получает и устанавливает действия
        /// </summary>
        public RequiredActions Actions { get; set; }

        /// <summary>
        /// Получает и устанавливает значение ввода
        /// </summary>
        public string InputValue { get; set; }

        /// <summary>
        /// Получает и устанавливает новое имя
        /// </summary>
        public string RenameValue { get; set; }

        /// <summary>
        /// Получает и устанавливает ссылку
        /// </summary>
        public Uri Url { get; set; }

        /// <summary>
        /// Получает и устанавливает настройки которые будут применены
        /// </summary>
        public Host SampleHost { get; set; }

        /// <summary>
        /// Получает и устанавливает учетные данные
        /// </summary>
        public NetworkCredential Credentials { get; set; }

        /// <summary>
        /// Получает и устанавливает загрузки
        /// </summary>
        public List<DownloadProperties> Downloads { get; set; }
    }
}
