using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AldaVio.Core.Runtime;

namespace AldaVio.DownloadManager.Network
{
    /// <summary>
    /// Analiza los enlaces contenidos en una página web.
    /// </summary>
    public sealed class UrlSpider
    {
        /// <summary>
        /// Captures the href or src value inside single or double quotes, skipping leading
        /// whitespace. Unquoted values never match. The lazy .*? stops at the first quote of either
        /// kind, so an apostrophe inside a double-quoted value cuts it short.
        /// </summary>
        private const String REGEX = "(?:(?:href|src)\\s*=\\s*['\\\"])(?:[\\s]*)(.*?)(?:['\\\"])";

        /// <summary>
        /// Inicializa una instancia de la clase <see cref="UrlSpider"/>.
        /// </summary>
        public UrlSpider(params String[] protocols)
        {
            this.AllowedProtocols = new List<String>();
            // An empty list means no scheme filter.
            if (protocols.Length != 0)
                this.AllowedProtocols.AddRange(protocols);
        }

        /// <summary>
        /// Se realizá el análisis de elementos sobre la página web especificada.
        /// </summary>
        /// <param name="baseUrl">
        /// Una <see cref="Uri"/> que indica la dirección en donde se localiza la página.
        /// </param>
        /// <param name="source">
        /// Una <see cref="String"/> que determina la fuente de la página.
        /// </param>
        /// <returns>Una secuencia de <see cref="Uri"/> con los enlaces encontrados.</returns>
        public IEnumerable<Uri> Parse(Uri baseUrl, String source)
        {
            // A null source throws ArgumentNullException, but only when enumeration begins.
            MatchCollection mc = Regex.Matches(source, REGEX, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);

            if (mc.Count == 0)
                yield break;

            foreach (Match match in mc)
            {
                Uri url;
                if (!Uri.TryCreate(match.Groups[1].Value, UriKind.RelativeOrAbsolute, out url))
                    continue;
                if (!url.IsAbsoluteUri)
                    url = new Uri(baseUrl, url);
                // IndexOf compares case-sensitively and Uri.Scheme is lowercase, so entries must
                // be lowercase to match.
                if (this.AllowedProtocols.Count != 0 && this.AllowedProtocols.IndexOf(url.Scheme) == -1)
                    continue;
                // An empty or null mask accepts every link.
                if (!String.IsNullOrEmpty(this.Mask) && !url.OriginalString.Like(this.Mask))
                    continue;

                yield return url;
            }
        }

        public List<String> AllowedProtocols
        {
            get;
            private set;
        }

        public String Mask
        {
            get;
            set;
        }
    }
}
