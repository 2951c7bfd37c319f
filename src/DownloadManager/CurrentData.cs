namespace AldaVio.DownloadManager
{
    /// <summary>
    /// Представляет данные текущего состояния загрузки
    /// </summary>
    public class CurrentData
    {
        /// <summary>
        /// Only code in this assembly creates this snapshot; the analyzer reads it to decide which
        /// fields it may overwrite.
        /// </summary>
        internal CurrentData() { }

        /// <summary>
        /// Получает и устанавливает введенные данные
        /// </summary>
        public string InputValue { get; set; }

        /// <summary>
        /// Получает и устанавливает значение нового имени
        /// </summary>
        public string RenameValue { get; set; }

        /// <summary>
        /// Получает и устанавливает значение указывающее наличие учетных данных
        /// </summary>
        public bool HasCredentials { get; set; }
    }
}
