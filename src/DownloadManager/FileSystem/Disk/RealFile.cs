using System.IO;
using System.Runtime.CompilerServices;

namespace AldaVio.DownloadManager.FileSystem.Disk
{
	/// <summary>
	/// Class that represents a real file on the hard disk. It wraps the
	/// FileStream object and provides a RandomAccessFile-like
	/// seek-and-write functionality. 
	/// </summary>
	public sealed class RealFile : IVirtualFile
	{
		/// <summary>
		/// Initializes a new and empty instance of the RealFile class. 
		/// </summary>
		/// <param name="file">FileInfo object containing the information</param>
		/// <param name="stream">FileStream object for read/write</param>
		/// <param name="fs">Wrapping filesystem</param>
		internal RealFile(FileInfo file, FileStream stream, IVirtualFileSystem fs)
		{
			this.File = file;
			this.FileStream = stream;
			this.FileSystem = fs;
		}

		/// <summary>
		/// Writes a chunk of data to the file.
		/// </summary>
		/// <param name="buffer">The buffer containing the data</param>
		/// <param name="length">The number of bytes to write</param>
		/// <param name="offset">The offset where the buffer must be written</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Write(byte[] buffer, int length, long offset)
		{
			// If the stream is valid and can be written to
			Stream stream = this.FileStream;

			// When the stream is null (after Dispose) or cannot be written, the data is dropped
			// and the caller gets no error.
			if (stream != null && stream.CanWrite)
			{
				// We move to the requested position
				stream.Seek(offset, SeekOrigin.Begin);
				// Seek and Write must not interleave between threads writing different segments.
				// The Synchronized attribute locks this instance for the whole call.
				stream.Write(buffer, 0, length);
			}
		}

		/// <summary>
		/// Disposes all managed and unmanaged resources of the RealFile class. 
		/// </summary>
		public void Dispose()
		{
			if (this.FileStream != null)
			{
				// Takes the same lock that Write holds, so the stream is never disposed during a
				// write. The second null check makes repeated or concurrent Dispose calls dispose
				// only once.
				lock (this)
				{
					// Close the file
					if (this.FileStream != null)
					{
						this.FileStream.Dispose();
						this.FileStream = null;
					}
				}
			}
		}

		/// <summary>
		/// Qualifier for this file.
		/// </summary>
		public string Qualifier
		{
			get
			{ 
				// Null when no FileInfo was supplied.
				if(this.File == null)
					return null;

				return this.File.FullName;
			}
		}

		/// <summary>
		/// FileInfo object containing the information about this file. 
		/// </summary>
		public FileInfo File
		{
			get;
			private set;
		}

		///<summary>
		/// FileStream object for RW.
		/// </summary>
		public FileStream FileStream
		{
			get;
			private set;
		}

		/// <summary>
		/// Filesystem enclosing this file.
		/// </summary>
		public IVirtualFileSystem FileSystem
		{
			get;
			private set;
		}
	}
}
