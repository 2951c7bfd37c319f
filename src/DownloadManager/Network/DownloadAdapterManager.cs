using System;
using System.Linq;
using System.Collections.Generic;
using AldaVio.Configuration;
using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Configuration;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Network
{
	/// <summary>
	/// Administra la interpretación de respuestas positivas de servidores web al protocolo HTTP 1.1.
	/// </summary>
	public static class DownloadAdapterManager
	{
        // Constructor estático
        static DownloadAdapterManager()
        {
            // Registering here ensures that Config.Query in ObtainAdaptersInformation finds the
            // options on first use.
            Config.Register<AdapterManagerOptions>();
        }

		/// <summary>
		/// Obtiene los adaptadores que coinciden con la url especificada.
		/// </summary>
		/// <param name="url">Una <see cref="System.Uri"/> que indica la dirección del archivo.</param>
		/// <returns>Una patrón que se concuerda con la url especificada.</returns>
		public static IEnumerable<DownloadAdapterAddin> ObtainAdaptersInformation (Uri url)
		{
            var conf = Config.Query<AdapterManagerOptions>();
			String urlString = url.ToString();

			// Order matters. Pattern matches come first, then adapters with no pattern, which fit
			// any URL, and the default adapter always comes last. Disabled keys are skipped in
			// both passes. This is an iterator, so a null url fails and the config is read only
			// when enumeration starts.
			foreach (DownloadAdapterAddin a in adapters.Values.Where(x => !conf.DisabledAdapters.Contains(x.Key) && urlString.Like(x.MatchPattern)))
				yield return a;
			foreach (DownloadAdapterAddin a in adapters.Values.Where(x => !conf.DisabledAdapters.Contains(x.Key) && String.IsNullOrEmpty(x.MatchPattern)))
				yield return a;

            yield return GetDefaultAdapter();
		}

        /// <summary>
        /// Obtiene un adaptador HTTP que coincide con una llave especificada.
        /// </summary>
        /// <remarks>
        /// Si la llave especificada es nula, se obtiene el adaptador por defecto.
        /// </remarks>
        /// <param name="key">
        /// Una <see cref="String"/> que determina la llave del adaptador.
        /// </param>
        /// <returns>Un <see cref="IDownloadAdapter"/> que concuerda con la llave especificada.</returns>
        public static IDownloadAdapter ObtainAdapter(String key)
        {
			// The adapter type needs a public parameterless constructor, and every call creates a
			// new instance.
			return (IDownloadAdapter) Activator.CreateInstance(ObtainAdapterData(key).AdapterType);
		}

		/// <summary>
		/// Obtiene los datos que coinciden con una llave de adaptador especificada
		/// </summary>
		/// <remarks>
		/// Si la llave especificada es nula, se obtiene el adaptador por defecto.
		/// </remarks>
		/// <param name="key">
		/// Una <see cref="String"/> que determina la llave del adaptador.
		/// </param>
		/// <returns>Una <see cref="DownloadAdapterAddin"/> que que concuerda con la llave especificada.</returns>
		public static DownloadAdapterAddin ObtainAdapterData (String key)
		{
			// Null, empty and "default" return a new default descriptor, so a registered "default"
			// key can never be reached here. Any other unknown key throws KeyNotFoundException.
			return (String.IsNullOrEmpty(key) || key == "default") ? GetDefaultAdapter() : adapters[key];
		}

		/// <summary>
		/// Registra un adaptador de descargas HTTP en el sistema.
		/// </summary>
		/// <param name="adapter">Un <see cref="DownloadAdapterAddin"/> que determina el adaptador.</param>
		/// <exception cref="Exception">La llave ya se encuentra registrada.</exception>
		public static void RegisterAdapter (DownloadAdapterAddin adapter)
		{
			// A duplicate key throws ArgumentException.
			adapters.Add(adapter.Key, adapter);
		}

		/// <summary>
		/// Enumera los adaptadores disponibles.
		/// </summary>
		/// <returns>Una secuencia de <see cref="DownloadAdapterAddin"/> con los patrones existentes.</returns>
		public static IEnumerable<DownloadAdapterAddin> EnumerateAdapters ()
		{
			return adapters.Values;
		}

		/// <summary>
		/// Obtiene el adaptador predeterminado.
		/// </summary>
		/// <returns>Un <see cref="DownloadAdapterAddin"/> que contiene los datos del adaptador.</returns>
		private static DownloadAdapterAddin GetDefaultAdapter()
		{
			return new DownloadAdapterAddin("default", StringTable.GetString("Adapters.Default"), null, null, typeof(Adapters.DefaultAdapter), null);
		}

		private static Dictionary<String, DownloadAdapterAddin> adapters = new Dictionary<String, DownloadAdapterAddin>();
	}
}
