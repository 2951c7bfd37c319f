using System;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network
{
    /// <summary>
    /// Proporciona las propiedades que encapsulan la información de conexión
    /// para una página o archivo remoto.
    /// </summary>
    public abstract class ConnectionInformation : IConnectionInformation
    {
        /// <summary>
        /// Incializa una nueva instancia de la clase <see cref="ConnectionInformation"/>.
        /// </summary>
        protected ConnectionInformation() { }

        /// <summary>
        /// Obtiene el nombre de archivo local para esta descarga.
        /// </summary>
        public String FileName
        {
            // Any caller can write FileName, unlike FileDate and ContentType, which only
            // subclasses set.
            get;
            set;
        }

        /// <summary>
        /// Obtiene un <see cref="String"/> que indica el método predeterminado de conexión.
        /// </summary>
        public String Method
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene o establece la longitud del contenido a procesar para esta descarga.
        /// </summary>
        public Int64 ContentLength
        {
            // Stays 0 until something assigns it.
            get;
            set;
        }

        /// <summary>
        /// Obtiene un <see cref="DateTime"/> que determina la fecha del archivo remoto.
        /// </summary>
        public DateTime FileDate
        {
            get;
            // Holds DateTime.MinValue until a subclass sets it.
            protected set;
        }

        /// <summary>
        /// Obtiene un <see cref="String"/> que describe el formato que contiene la respuesta.
        /// </summary>
        public String ContentType
        {
            get;
            protected set;
        }

        /// <summary>
        /// Obtiene o establece un valor booleano que indica si se debe obtener el contenido
        /// por partes o analizando su confirmación.
        /// </summary>
        public Boolean ChunkedMode
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene un valor booleano que indica si la descarga utiliza cabeceras de rangos.
        /// </summary>
        public Boolean SupportRanges
        {
            get;
            // Only code in this assembly can set this, and it stays false until then.
            internal set;
        }

        /// <summary>
        /// Obtiene o establece un valor booleano que indica si la descarga se debe reiniciar.
        /// </summary>
        public Boolean NeedRestart
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene un <see cref="String"/> que indica la cadena de respuesta.
        /// </summary>
        public String ResponseString
        {
            get;
            // ResponseString and Location stay null until a subclass fills them.
            protected set;
        }

        /// <summary>
        /// Obtiene un <see cref="String"/> que indica si el recurso fue movido a otra dirección.
        /// </summary>
        public String Location
        {
            get;
            protected set;
        }
    }
}
