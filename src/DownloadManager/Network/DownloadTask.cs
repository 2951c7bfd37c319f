using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Logging;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Network
{
	/// <summary>
	/// Proporciona los miembros para la implementación
	/// asincrónica de la lógica de un proceso de descarga y
	/// permite su interrupción en cualquier momento.
	/// </summary>
	/// <remarks>
	/// Esta clase no es de instancia única y múltiples
	/// instancias de éste tipo a la vez pueden trabajar
	/// sobre un mismo proceso.
	/// </remarks>
	public abstract class DownloadTask : Parallel, IDownloadTask
	{
		/// <summary>
		/// Inicializa una instancia del tipo <see cref="DownloadTask"/>.
		/// </summary>
		/// <param name="process">
		/// Un <see cref="IDownloadProcess"/> que especifica el proceso de descarga.
		/// </param>
		protected DownloadTask (IDownloadProcess process)
		{
			this.Process = process;
			// References are taken once. If the process later gets a different Properties object,
			// this task does not see it. A null process throws here.
			this.State = process.Properties.State;
			this.Properties = process.Properties;
		}

		/// <summary>
		/// Obtiene un <see cref="IDownloadProcess"/> que indica el proceso activo de descarga.
		/// </summary>
		public IDownloadProcess Process { get; private set; }

		/// <summary>
		/// Obtiene una <see cref="DownloadState"/> que indica el estado actual de la descarga.
		/// </summary>
		protected DownloadState State { get; private set; }

		/// <summary>
		/// Obtiene una <see cref="DownloadProperties"/> que describe los propiedades de la descarga.
		/// </summary>
		protected DownloadProperties Properties { get; private set; }
	}
}
