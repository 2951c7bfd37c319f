using System;
using System.Linq;
using System.Collections.Generic;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network
{
	/// <summary>
	/// Administra los protocolos de descarga registrados en el sistema.
	/// </summary>
	public static class DownloadProtocolManager
	{
		/// <summary>
		/// Registra un protocolo de descarga en el sistema.
		/// </summary>
		/// <param name="protocol">Un <see cref="DownloadProtocol"/> que determina el protocolo de descarga.</param>
		public static void RegisterProtocol(DownloadProtocol protocol)
		{
			// Duplicates are not checked, so the same protocol can be added twice.
			protocols.Add(protocol);
		}

		/// <summary>
		/// Intenta identificar el protocolo correspondiente para una url determinada.
		/// </summary>
		/// <param name="url">Una <see cref="Uri"/> que determina la dirección del archivo.</param>
		/// <returns>Un <see cref="DownloadProtocol"/> que determina el protocolo usado por la url; de lo contrario nulo.</returns>
		public static DownloadProtocol IdentifyProtocol (Uri url)
		{
			// The first registered match wins, so registration order sets priority. Returns null
			// when nothing matches.
			return protocols.FirstOrDefault(t => t.Provider.Match(url));
		}

		/// <summary>
		/// Enumera los tipos de descarga registrados en el sistema.
		/// </summary>
		/// <returns>Una secuencia de <see cref="DownloadProtocol"/> con los protocolos existentes.</returns>
		public static IEnumerable<DownloadProtocol> EnumerateDownloadTypes()
		{
			// Returns the list itself, so later registrations show up in it.
			return protocols;
		}

		private static List<DownloadProtocol> protocols = new List<DownloadProtocol>();
	}
}
