using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Net;

namespace AldaVio.DownloadManager.Network
{
    /// <summary>
    /// Representa un analizador de vínculos que enumera los archivos que se encuentran en una página web.
    /// </summary>
    public sealed class HtmlPageScanner
    {
        /// <summary>
        /// Inicializa una instancia de la clase <see cref="HtmlPageScanner"/>.
        /// </summary>
        public HtmlPageScanner()
        { }

        /// <summary>
        /// Enumerá todos los archivos que se encuentran en una página web.
        /// </summary>
        /// <param name="page">
        /// Una <see cref="Uri"/> que determina la dirección de la página.
        /// </param>
        /// <param name="mask">
        /// Una <see cref="String"/> que determina el patrón de comparación.
        /// </param>
        /// <returns>  Una lista de enlaces que se encuentran en la página especificada. </returns>
        public IEnumerable<Uri> Scan (Uri page, String mask)
        {
            String source = null;
            try
            {
				// The body is always decoded as UTF-8, whatever charset the server declares.
				using (StreamReader sr = new StreamReader(WebRequest.Create(page).GetResponse().GetResponseStream(), Encoding.UTF8))
					source = sr.ReadToEnd();
            }
            catch(WebException ex)
            {
                // Only WebException is caught. It yields null, not an empty sequence, and leaves
                // the message in Error. Other exceptions, such as an unsupported scheme,
                // propagate.
                Error = ex.Message;
                return null;
            }

            // Created with no protocols, so every scheme passes. Parse is lazy, so links are
            // extracted as the result is enumerated.
            return new UrlSpider()
            {
                Mask = mask
            }.Parse(page, source);
        }

        /// <summary>
        /// Mensaje emitido por la excepción WebException que pudo ocurrir durante la lectura de la página.
        /// </summary>
        public String Error
        {
            get;
            private set;
        }
    }
}
