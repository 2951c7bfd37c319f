using System;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Logging;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Network
{
    /// <summary>
    /// Administra la negociación de certificados de seguridad establecidas en conexiones web.
    /// </summary>
    public sealed class CertificateManager : IServicePointHandler
    {
        /// <summary>
        /// Inicializa una instancia de la clase <see cref="CertificateManager"/>.
        /// </summary>
        public CertificateManager()
        { }

        /// <summary>
        /// Gestiona la administración de certificados de seguridad de conexiones web en curso, sobre
        /// un <see cref="ILog"/> que determina el almacenamiento de las entradas de registro.
        /// </summary>
        /// <param name="log">
        /// Un <see cref="ILog"/> que indica donde se almacenarán las entradas de registro.
        /// </param>
        public void Subscribe(ILog log)
        {
            // Clearing Certificate makes the next callback count as the first one, so the
            // certificate details are logged again.
            this.Log = log;
            this.Certificate = null;
            // This callback is process-wide and covers every HTTPS request in the AppDomain.
            // Subscribing twice without unsubscribing makes it run twice per validation.
            ServicePointManager.ServerCertificateValidationCallback += CertificateValidation;
        }

        /// <summary>
        /// Finaliza la administración de certificados de seguridad de conexiones web.
        /// </summary>
        public void Unsubscribe()
        {
            ServicePointManager.ServerCertificateValidationCallback -= CertificateValidation;
        }

        /// <summary>
        /// Méto que valida los certificados de seguridad
        /// </summary>
        /// <param name="sender">El origen.</param>
        /// <param name="cert">El certificado a validar.</param>
        /// <param name="chain">La cadena.</param>
        /// <param name="error">El error.</param>
        /// <returns>  Un bool. </returns>
        private bool CertificateValidation (object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            // Accepted unless policy errors are reported and one of them is configured to fail.
            bool result = true;
            // Only the first certificate seen after Subscribe is logged, including its error
            // entry. Later certificates, even from other hosts, are still validated but not
            // logged.
            bool first = this.Certificate == null;

            if (first)
            {
                this.Certificate = cert;
                if (cert != null)
                {
                    Log.AddEntry(LogEntryType.Information, "Downloads.CertificateInformation");

                    StringBuilder cb = new StringBuilder();
                    cb.AppendFormat(StringTable.GetString("Downloads.CertificateType"), cert.GetFormat() + Environment.NewLine);
                    cb.AppendFormat(StringTable.GetString("Downloads.CertificateSubject"), cert.Subject + Environment.NewLine);
                    cb.AppendFormat(StringTable.GetString("Downloads.CertificateIssuer"), cert.Issuer + Environment.NewLine);
                    cb.AppendFormat(StringTable.GetString("Downloads.CertificateSerial"), cert.GetSerialNumberString() + Environment.NewLine);
                    cb.AppendFormat(StringTable.GetString("Downloads.CertificateEffective"), cert.GetEffectiveDateString() + Environment.NewLine);
                    cb.AppendFormat(StringTable.GetString("Downloads.CertificateExpires"), cert.GetExpirationDateString() + Environment.NewLine);

                    Log.AddEntry(new LogEntry(LogEntryType.Information, cb.ToString(), "Downloads.CertificateLogCategory"));
                }
            }

            if (error != SslPolicyErrors.None)
            {
                if (first)
                    Log.AddEntry(LogEntryType.Error, "Downloads.CertificateError", error.ToString());

                QueueManagerOptions opt = Config.Query<QueueManagerOptions>();

                // A flag rejects the connection only when it is both enabled in
                // FailOnCertificateErrors and present in the reported errors. Example: option
                // ChainErrors only, reported NameMismatch, so every check passes and the result is
                // true.
                Func<CertificateErrors, bool> CheckError = (e) => (opt.FailOnCertificateErrors & e) != e || ((int)error & (int)e) != (int)e;

                // The int comparison relies on CertificateErrors using the same bit values as
                // SslPolicyErrors.
                result = CheckError(CertificateErrors.RemoteCertificateChainErrors) && CheckError(CertificateErrors.RemoteCertificateNameMismatch) && CheckError(CertificateErrors.RemoteCertificateNotAvailable);
            }
            else if (first)
            {
                Log.AddEntry(LogEntryType.Success, "Downloads.CertificateValidationSuccess");
            }

            return result;
        }

        /// <summary>
        /// Obtiene el <see cref="ILog"/> donde se guardan las entradas de registro.
        /// </summary>
        public ILog Log { get; private set; }

        internal X509Certificate Certificate { get; private set; }
    }
}
