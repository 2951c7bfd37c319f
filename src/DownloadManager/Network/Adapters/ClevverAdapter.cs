using System;
using System.Xml;
using System.IO;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Network.Protocols.Http;
using AldaVio.DownloadManager.Network.Protocols;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Network.Adapters
{
    /// <summary>
    /// Representa un adaptador de descargas desde el sitio web Clevver.com
    /// </summary>
    public sealed class ClevverAdapter : HttpDownloadAdapter
    {
        /// <summary>
        /// While VideoUrl is null, discovery POSTs the video id to this address. Once the reply
        /// gives a video path, discovery and download both go to that path, and discovery uses
        /// HEAD.
        /// </summary>
        private const String POST_URI = @"http://clevver.com/api/get_fp_path";
        private const String XML_VIDEOPATH = @"videoPath";
        private const String FRM_PARAM = "request";
        /// <summary>
        /// {0} receives the all-digit URL segment from GetVideoId. If no segment qualifies, the
        /// request is still sent with an empty vid element.
        /// </summary>
        private const String FRM_FORMAT = "<request><login>internal</login><api_key>YOUR_API_KEY</api_key><vid>{0}</vid></request>";
        private const String FILE_EXT = ".flv";

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="ClevverAdapter"/> en su estado predeterminado.
        /// </summary>
        public ClevverAdapter()
        { }

        /// <summary>
        /// Intenta identificar el protocolo de conexión para un archivo hipertexto determinado.
        /// </summary>
        /// <param name="headers">Las <see cref="HttpHeaders"/> que describen la respuesta.</param>
        /// <returns>
        /// Un entero que determina el resultado del redireccionamiento.
        /// </returns>
        protected override AdapterResult InternalAnalyze (HttpHeaders headers, HttpDownloadResponse response)
        {
            Uri videoUrl;
            // On the first pass the XML reply is parsed into VideoUrl, and a missing or relative
            // path leaves it null. NewName is filled only on a later pass, and only when no name
            // was set before.
            if (VideoUrl == null)
                VideoUrl = Uri.TryCreate(AnalyzeResponse(response), UriKind.Absolute, out videoUrl) ? videoUrl : null;
            else if (String.IsNullOrEmpty(Process.Properties.NewName))
                Process.Properties.NewName = GenerateFileName();

            // An answer without a video path (an error reply) fails the download.
            return VideoUrl == null ? AdapterResult.Failed : AdapterResult.Default;
        }

        /// <summary>
        /// Returns the text of the first videoPath element, or an empty string if the document has
        /// none. Malformed XML makes XmlReader throw here.
        /// </summary>
        private String AnalyzeResponse(HttpDownloadResponse response)
        {
            using (Stream content = response.Response.GetResponseStream())
            {
                using (XmlReader reader = XmlReader.Create(content))
                {
                    while (reader.Read())
                    {
                        if (reader.IsStartElement(XML_VIDEOPATH))
                            return reader.ReadString();
                    }
                }
            }

            return String.Empty;
        }

        private String GenerateFileName()
        {
            // Trailing slashes are trimmed so that ".../video/123/" names the file "123.flv"
            // rather than taking an empty last segment. A last segment "clip.mp4" becomes
            // "clip.flv".
            String val = Process.Properties.Url.OriginalString.TrimEnd('/');
            int ch = val.LastIndexOf('/');

            if (ch != -1)
            {
                var fi = new FileInfo(val.Substring(ch + 1));
                if (String.IsNullOrEmpty(fi.Extension))
                    return fi.Name + FILE_EXT;
                return fi.Name.Replace(fi.Extension, FILE_EXT);
            }

            return GetVideoId() + FILE_EXT;
        }

        private string GetVideoId()
        {
            // Empty entries are dropped, so HasDigitsOnly never sees an empty string, which it
            // would accept. The first all-digit segment from the left is the id.
            var parts = Process.Properties.Url.OriginalString.Split(new Char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var part in parts)
            {
                if (HasDigitsOnly(part))
                    return part;
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns true for an empty string. Char.IsDigit accepts any Unicode decimal digit, not
        /// only 0-9.
        /// </summary>
        private Boolean HasDigitsOnly(String val)
        {
            foreach (char ch in val)
            {
                if (!Char.IsDigit(ch))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Ejecuta la negociación HTTP que realiza el vínculo entre el cliente y el modelo en la programación.
        /// </summary>
        /// <param name="request">Una <see cref="HttpDownloadRequest"/>.</param>
        /// <returns>Un entero que determina el resultado de la operación.</returns>
        protected override AdapterResult InternalNegotiate (HttpDownloadRequest request)
        {
            // The form is attached only on the first pass, so the POST carries request=<xml>. The
            // later HEAD goes out without a body.
            if (VideoUrl == null)
            {
                request.Form = new HttpForm();
                request.Form.SetField(FRM_PARAM, String.Format(FRM_FORMAT, GetVideoId()));
            }

            return AdapterResult.Default;
        }

        internal Uri VideoUrl { get; private set; }

        /// <summary>
        /// Obtiene un valor booleano que indica si la conexión requiere un reinicio.
        /// </summary>
        public override bool RequiresRestart
        {
            get
            {
                return !this.Discovered;
            }
        }

        /// <summary>
        /// Obtiene la <see cref="Uri"/> que el adaptador invoca para realizar la negociación HTTP con el host.
        /// </summary>
        public override Uri DiscoveryUrl
        {
            get { return VideoUrl == null ? new Uri(ClevverAdapter.POST_URI) : VideoUrl; }
        }

        /// <summary>
        /// Obtiene el <see cref="Uri"/> que el programa utiliza para negociar con los recursos descargables.
        /// </summary>
        public override Uri DownloadUrl
        {
            // Until the reply is resolved, the download address is the page URL the process was
            // given.
            get { return VideoUrl == null ? this.Process.Properties.Url : VideoUrl; }
        }

        /// <summary>
        /// Obtiene el método de negociación que utiliza el adaptador en el servidor.
        /// </summary>
        public override String DiscoveryMethod
        {
            get { return VideoUrl == null ? "POST" : "HEAD"; }
        }

        /// <summary>
        /// Obtiene el máximo de operaciones de transferencia de datos simultáneas que
        /// pueden realizarse con el recurso descargable.
        /// </summary>
        public override int? MaximumConnections
        {
            // Fixed at one simultaneous transfer for this resource.
            get { return 1; }
        }
    }
}
