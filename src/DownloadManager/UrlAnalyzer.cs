/*
 * Turns the text of a link input into an AnalysisResult whose RequiredActions flags tell the
 * caller what to change on its page. AnalyzeInput separates Enter key presses, multi-line or
 * forced list input, and single links. The list path builds DownloadProperties through
 * InitializeDownload, while the single-link path goes through RefreshLinkData, which picks
 * credentials, a host and a file name. State carries between calls in LastInputLength and LastUri,
 * which paste detection and IsRenameGenerated read, so the caller should report each change in
 * order or resync with ChangeState.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

using System.Reflection;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.HostManager.Configuration;

namespace AldaVio.DownloadManager
{
    public sealed class UrlAnalyzer
    {
        /// <summary>
        /// When true, even one line takes the list path in AnalyzeInput and yields a download,
        /// instead of updating the single link through RefreshLinkData.
        /// </summary>
        bool populateForOne = false;

        /// <summary>
        /// Инициализирует экземпляр объекта <see cref="UrlAnalyzer"/>
        /// </summary>
        /// <param name="populateForOne">Загружать множественные ссылки отдельно</param>
        public UrlAnalyzer(bool populateForOne)
        {
            this.populateForOne = populateForOne;
        }

        /// <summary>
        /// Получает и устанавливает последнию длинну введенных данных для адреса ссылки
        /// </summary>
        public int LastInputLength { get; private set; }

        /// <summary>
        /// Получает и устанавливает последний адрес ссылки
        /// </summary>
        public Uri LastUri { get; private set; }

        /// <summary>
        /// Анализирует состояние страницы на основе введенных данных
        /// </summary>
        /// <param name="data">Текущее состояние страницы</param>
        /// <returns></returns>
        public AnalysisResult AnalyzeInput(CurrentData data)
        {
            // Growth of more than three characters since the last analyzed length counts as a
            // paste: going from 10 to 14 characters is a paste, from 10 to 13 is typing. A shorter
            // input gives a negative difference and never counts.
            bool pasteOperation = data.InputValue.Length - LastInputLength > 3;

            // Typing Enter at the end asks for a new empty download. Every CRLF pair is removed
            // from the returned input, and LastInputLength is left unchanged on this path.
            if (!pasteOperation && data.InputValue.EndsWith("\r\n"))
            {
                return new AnalysisResult()
                {
                    Actions = RequiredActions.AddEmptyDownload,
                    InputValue = data.InputValue.Replace("\r\n", string.Empty)
                };
            }

            LastInputLength = data.InputValue.Length;
            // Blank lines vanish: "a\r\n\r\nb" gives two values.
            string[] values = data.InputValue.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            if (values.Length > 1 || populateForOne)
            {
                string inputValue = null;
                var downloads = new System.Collections.Generic.List<DownloadProperties>();

                for (int i = 0; i < values.Length; i++)
                {
                    string value = values[i];
                    bool uriCreated = true;
                    Uri uri;

                    // When typing, a line that is not an absolute URI still yields a download with
                    // a null Url and becomes the returned InputValue, with the last such line
                    // winning. When pasting, such lines are dropped.
                    if (!(uriCreated = Uri.TryCreate(value, UriKind.Absolute, out uri)) && !pasteOperation)
                    {
                        uriCreated = true;
                        inputValue = value;
                    }

                    if (uriCreated)
                    {
                        DownloadProperties dp = new DownloadProperties();
                        InitializeDownload(dp, null, uri);

                        downloads.Add(dp);
                    }
                }

                // The list stays empty only when there are no lines or every pasted line failed to
                // parse; the input is then returned with its CRLF pairs removed for the field to
                // show.
                if (downloads.Count > 0)
                {
                    var actions = RequiredActions.UpdateLinkList;

                    if (IsRenameGenerated(data))
                    {
                        actions |= RequiredActions.ClearRenameValue;
                    }

                    return new AnalysisResult()
                    {
                        Actions = actions, 
                        Downloads = downloads,
                        InputValue = inputValue
                    };
                }

                return new AnalysisResult()
                {
                    Actions = RequiredActions.UpdateInput,
                    InputValue = data.InputValue.Replace("\r\n", string.Empty)
                };
            }
            else
            {
                return RefreshLinkData(data);
            }
        }

        /// <summary>
        /// Инициализирует множество загрузок 
        /// </summary>
        /// <param name="properties">Свойства загрузок</param>
        public void InitializeDownloads(System.Collections.Generic.IEnumerable<DownloadProperties> properties)
        {
            foreach (DownloadProperties download in properties)
            {
                // HasCredentials is true when the download already has credentials, so a matching
                // host's credentials do not replace them; the URI's own user info still does.
                InitializeDownload(download, new CurrentData() { HasCredentials = download.Credentials != null }, download.Url);
            }
        }

        /// <summary>
        /// Инирициализирует загрузку
        /// </summary>
        /// <param name="properties">Свойства загрузки</param>
        /// <param name="data">Текущие данные</param>
        public void InitializeDownload(DownloadProperties properties, CurrentData data, Uri uri)
        {
            // URI
            properties.Url = uri;

            // Общие настройки
            properties.GeneralOptions = (DownloadProcessOptions)Config.Query<DownloadProcessOptions>().Clone();

            // The general options above are always replaced by a copy of the global settings,
            // while an existing proxy is kept.
            if (properties.Proxy == null)
            {
                properties.Proxy = (ProxyOptions)Config.Query<ProxyOptions>().Clone();
            }

            if (uri != null)
            {
                Host host;

                // The first configured host whose Slike returns true for the URI's host supplies
                // credentials, general options and protocol options; later matches are ignored.
                if ((host = Config
                    .Query<HostManagerOptions>()
                    .Hosts.FirstOrDefault(h => h.Slike(uri.Host))) != null)
                {
                    // Данные пользователя
                    if (host.Credentials != null && !string.IsNullOrEmpty(host.Credentials.UserName))
                    {
                        // Host credentials are used only when there is no page data or the page
                        // reports none of its own.
                        if (data == null || !data.HasCredentials)
                        {
                            properties.Credentials = host.Credentials;
                        }
                    }

                    // Общие настройки
                    ApplyOptions(properties.GeneralOptions, host.GeneralOptions);

                    foreach (Options options in host.ProtocolOptions)
                    {
                        // Each host protocol option overrides the download's option of exactly the
                        // same type; First throws InvalidOperationException if the download has
                        // none of that type.
                        ApplyOptions(properties.ProtocolOptions.First(op => op.GetType() == options.GetType()), options);
                    }
                }

                // Учетные данные
                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    // User info from the URI is applied after the host step and so overrides host
                    // credentials: "user:pw" gives user and pw, "user" gives user and an empty
                    // password, and anything after a second colon is dropped.
                    string[] userInfo = uri.UserInfo.Split(':');
                    properties.Credentials = new Credentials(
                        userInfo.Length > 0 ? userInfo[0] : string.Empty,
                        userInfo.Length > 1 ? userInfo[1] : string.Empty);
                }
            }
        }

        /// <summary>
        /// Устаналивает значение параметров
        /// </summary>
        /// <param name="target">Получатель параметров</param>
        /// <param name="source">Источник параметров</param>
        private void ApplyOptions(Options target, Options source)
        {
            var sourceType = source.GetType();

            // Only the values named by IterateEnableValues are copied. Each property is found by
            // name on the source's type and set on target, so target must expose that same
            // property.
            foreach (string name in source.IterateEnableValues())
            {
                PropertyInfo pi = sourceType.GetProperty(name);
                var value = pi.GetValue(source, null);

                pi.SetValue(target, value, null);
            }
        }

        /// <summary>
        /// Обновляет параметры загрузки в зависимости от введенной ссылки
        /// </summary>
        /// <param name="data">Текущее состояние страницы</param>
        private AnalysisResult RefreshLinkData(CurrentData data)
        {
            Uri uri;
            RequiredActions actions = RequiredActions.None;
            NetworkCredential credentials = null;
            string newFileName = null;
            Host matchedHost = null;

            // On a valid URI, credentials come from its user info first; host data is looked up
            // only when the URI has none and the page holds no credentials.
            if (Uri.TryCreate(data.InputValue, UriKind.Absolute, out uri))
            {
                // Подготовка учетных данных
                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    actions |= RequiredActions.SetCredentials;
                    string[] userInfo = uri.UserInfo.Split(':');

                    credentials = new NetworkCredential(
                        userInfo.Length > 0 ? userInfo[0] : string.Empty,
                        userInfo.Length > 1 ? userInfo[1] : string.Empty);
                }
                else if (!data.HasCredentials)
                {
                    if ((matchedHost = Config
                        .Query<HostManagerOptions>()
                        .Hosts.FirstOrDefault(h => h.Slike(uri.Host))) != null)
                    {
                        actions |= RequiredActions.SetHostDefaultData;
                        // The host's credentials are returned even without a user name, but
                        // SetCredentials is raised only when a user name is present.
                        credentials = matchedHost.Credentials;

                        if (credentials != null && !string.IsNullOrEmpty(credentials.UserName))
                        {
                            actions |= RequiredActions.SetCredentials;
                        }
                    }
                }

                // Подготовка нового имени файла
                try
                {
                    newFileName = new FileInfo(uri.LocalPath).Name;

                    if (IsRenameGenerated(data))
                    {
                        actions |= RequiredActions.SetRenameValue;
                    }
                }
                catch
                {
                    // When FileInfo rejects the path, a generated rename value is cleared instead
                    // of replaced.
                    if (IsRenameGenerated(data))
                    {
                        actions |= RequiredActions.ClearRenameValue;
                    }
                }

                actions |= RequiredActions.UpdateLink;
                LastUri = uri;
            }
            else
            {
                // Credentials are cleared only when the previous valid link carried user info and
                // the page still holds credentials.
                if (LastUri != null && !string.IsNullOrEmpty(LastUri.UserInfo) && data.HasCredentials)
                {
                    actions |= RequiredActions.ClearCredentials;
                }

                if (IsRenameGenerated(data))
                {
                    actions |= RequiredActions.ClearRenameValue;
                }

                LastUri = null;
            }

            return new AnalysisResult()
            {
                Actions = actions,
                RenameValue = newFileName,
                SampleHost = matchedHost,
                Credentials = credentials
            };
        }

        /// <summary>
        /// True when the rename field is empty or still follows the last link's file name, compared
        /// ignoring case: with file.zip, both FILE.ZIP and file.zip (2) count. With no LastUri, a
        /// non-empty field gives false, and any exception from FileInfo also gives false so the
        /// field is kept. The empty-name check stops StartsWith from matching every value.
        /// </summary>
        bool IsRenameGenerated(CurrentData data)
        {
            try
            {
                string newFileName = null;
                return string.IsNullOrEmpty(data.RenameValue)
                    || (LastUri != null 
                    && (string.Compare(newFileName = new FileInfo(LastUri.LocalPath).Name, data.RenameValue, true) == 0
                        || (!string.IsNullOrEmpty(newFileName) && data.RenameValue.StartsWith(newFileName, StringComparison.OrdinalIgnoreCase))));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Меняет состояние вычислений
        /// </summary>
        /// <param name="inputValue">Входное значение</param>
        /// <param name="uri">Адрес ссылки</param>
        public void ChangeState(string inputValue, Uri uri)
        {
            // Resets the baseline for paste detection and rename checks, so the next AnalyzeInput
            // measures growth from this input's length and compares names against this uri.
            LastInputLength = inputValue.Length;
            LastUri = uri;
        }
    }
}
