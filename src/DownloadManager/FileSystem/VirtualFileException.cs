/*
 * Exception type for virtual file errors, carrying a message and optionally an inner exception.
 */
using System;

namespace AldaVio.DownloadManager.FileSystem
{
	public class VirtualFileException : ApplicationException
	{
		public VirtualFileException(String message)
			: base(message) { }

		public VirtualFileException(String message, Exception ex)
			: base(message, ex) { }
	}
}
