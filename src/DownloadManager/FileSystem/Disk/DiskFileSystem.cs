using System;
using System.IO;

namespace AldaVio.DownloadManager.FileSystem.Disk
{
	/// <summary>
	/// Represents a file system on disk
	/// </summary>
	public sealed class DiskFileSystem : IVirtualFileSystem
	{
		/// <summary>
		/// Initializes a new DiskFileSystem instance.
		/// </summary>
		public DiskFileSystem()
		{
			this.QualifierManager = new DiskFileManager();
		}

		/// <inheritdoc /> 
		public IVirtualFile CreateFile(string qualifier)
		{
			return this.InternalCreateFile(qualifier, null);
		}

		/// <inheritdoc /> 
		public IVirtualFile CreateFile(string qualifier, long length)
		{
			try
			{
				return this.InternalCreateFile(qualifier, length);
			}
			catch (Exception ex)
			{
				// Any failure is wrapped in VirtualFileException. The single-argument overload
				// does not wrap.
				throw new VirtualFileException(ex.Message, ex);
			}
		}

		private IVirtualFile InternalCreateFile(string qualifier, long? length)
		{
			// Returns null instead of overwriting an existing file.
			if (File.Exists(qualifier))
			{
				return null;
			}

			FileStream f = File.Create(qualifier);

			if (length.HasValue)
			{
				// Preallocates the full size so segments can be written at any offset in any
				// order; the file is closed again when that fails.
				try
				{
					f.SetLength(length.Value);
				}
				catch
				{
					f.Close();
					throw;
				}
			}

			return new RealFile(new FileInfo(qualifier), f, this);
		}

		/// <inheritdoc /> 
		public IVirtualFile OpenFile(string qualifier)
		{
			if (!File.Exists(qualifier))
			{
				return null;
			}

			// It might throw an exception.
			try
			{
				// The stream ends up positioned at the end, so new data follows what is already on
				// disk.
				FileStream stream = File.Open(
					qualifier,
					FileMode.OpenOrCreate,
					FileAccess.ReadWrite);

				// Move stream position to last byte.
				stream.Seek(stream.Length, SeekOrigin.Begin);

				return new RealFile(new FileInfo(qualifier), stream, this);
			}
			catch (Exception ex)
			{
				throw new VirtualFileException(ex.Message, ex);
			}
		}

		/// <inheritdoc /> 
		public bool DeleteFile(string qualifier)
		{
			// It might throw an exception.
			try
			{
				File.Delete(qualifier);
				return true;
			}
			catch (Exception e)
			{
				// Library methods might throw the following exceptions.
				if (e is IOException ||
					e is System.Security.SecurityException ||
					e is UnauthorizedAccessException)
				{
					// IO and access failures give false. Any other exception, e.g. a malformed
					// path, is wrapped instead.
					return false;
				}

				throw new VirtualFileException(e.Message, e);
			}
		}

		/// <inheritdoc /> 
		public IVirtualFileManager QualifierManager
		{
			get;
			private set;
		}
	}
}
