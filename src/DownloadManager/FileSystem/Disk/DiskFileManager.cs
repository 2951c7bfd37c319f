using System;
using System.IO;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.FileSystem.Disk
{
	/// <summary>
	/// Manages the naming operations on a disk file system.
	/// </summary>
	public sealed class DiskFileManager : IVirtualFileManager
	{
		private const string DEFAULT_EXT = ""; // When no match is found for the content-type.
		private const string HTML_EXT = ".htm";
		private const string ZIP_EXT = ".zip";
		private const string HTML_CT = "text/html";
		private const string ZIP_CT = "application/zip";

		/// <summary>
		/// Initializes a new instance of the DiskFileManager class.
		/// </summary>
		public DiskFileManager()
		{
		}

		/// <inheritdoc /> 
		public bool IsQualifierAvailable(string qualifier)
		{
			return !File.Exists(qualifier);
		}

		/// <inheritdoc /> 
		public string CreateQualifier(string baseQualifier, string name)
		{
			Uri url;
			// An absolute URL contributes only its last path segment. Anything else is
			// URL-decoded, e.g. "my%20clip.mp4" becomes "my clip.mp4".
			name = Uri.TryCreate(name, UriKind.Absolute, out url) ?
				this.ObtainNameFromUrl(url) :
				System.Web.HttpUtility.UrlDecode(name);

			string qualifier = Path.Combine(baseQualifier, name);

			// Rejects names that leave the base folder once combined, such as "..\x". Path.Combine
			// drops the base when the name is rooted, so rooted names are rejected too.
			if (!IsWithinFolder(baseQualifier, qualifier))
			{
				throw new ArgumentException("The name does not denote a file inside the base folder.", "name");
			}

			return qualifier;
		}

		private static bool IsWithinFolder(string folder, string path)
		{
			// Both sides are made absolute and stripped of trailing separators, so "C:\a\" equals
			// "C:\a". An empty folder means the current directory.
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string full = Path.GetFullPath(path)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

			// The appended separator stops "C:\ab\f" from matching root "C:\a". Case is ignored,
			// as in Windows paths.
			return string.Equals(full, root, StringComparison.OrdinalIgnoreCase) ||
				full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		/// <inheritdoc /> 
		public string GenerateQualifier(string baseQualifier, string contentType)
		{
			// A folder gets the numbered name inside it, a file beside itself without its
			// extension: "C:\dl" gives "C:\dl\(1).htm", "C:\dl\clip.mp4" gives "C:\dl\clip(1).htm".
			bool folder = Directory.Exists(baseQualifier);
			int index = folder ? -1 : baseQualifier.Length - Path.GetExtension(baseQualifier).Length;

			if (index != -1)
			{
				baseQualifier = baseQualifier.Substring(0, index);
			}

			string extension = this.DetermineExtension(contentType);
			string qualifier;
			int count = 0;

			// Numbering starts at 1 and increases until the name is unused: "(1).zip", then
			// "(2).zip".
			do
			{
				qualifier = folder ? Path.Combine(baseQualifier, "(" + (++count) + ")" + extension) : baseQualifier + "(" + (++count) + ")" + extension;
			}
			while (File.Exists(qualifier));

			return qualifier;
		}

		/// <inheritdoc /> 
		public string ObtainShortQualifier(string qualifier)
		{
			FileInfo info = new FileInfo(qualifier);
			return info.Name;
		}

		/// <inheritdoc /> 
		public VirtualFileChooseResult ChooseQualifier(string invalidQualifier, string dialogName, out string qualifier)
		{
			AldaVio.DownloadManager.Presentation.DownloadFileDialog dfd = null;
			qualifier = null;

			try
			{
				// Show the save dialog and find out what the user selected.
				dfd = new AldaVio.DownloadManager.Presentation.DownloadFileDialog();
				dfd.DownloadName = dialogName;
				dfd.InvalidFile = new FileInfo(invalidQualifier);
				dfd.SafeShow().WaitOne();

				if (dfd.DialogResult == System.Windows.Forms.DialogResult.Cancel)
				{
					return VirtualFileChooseResult.Failed;
				}
				else if (dfd.Overwrite)
				{
					return VirtualFileChooseResult.Overwrite;
				}

				qualifier = dfd.SafeGetSelected().FullName;
			}
			finally
			{
				// Runs on every exit, including the Failed and Overwrite returns.
				dfd.SafeClose();
			}

			return VirtualFileChooseResult.Qualifier;
		}

		private string DetermineExtension(string ct)
		{
			// Only text/html and application/zip get an extension. Prefix matching keeps
			// parameters such as "text/html; charset=utf-8" matching.
			if (string.IsNullOrEmpty(ct))
				return DEFAULT_EXT;

			// Text Documents
			if (ct.StartsWith(HTML_CT, StringComparison.OrdinalIgnoreCase))
				return HTML_EXT;

			// Compressed Files
			if (ct.StartsWith(ZIP_CT, StringComparison.OrdinalIgnoreCase))
				return ZIP_EXT;

			return DEFAULT_EXT;
		}

		private string ObtainNameFromUrl(Uri url)
		{
			string name = url.LocalPath.Trim('/');
			int index = name.LastIndexOf("/");

			if (index != -1)
				name = name.Substring(index + 1);

			return name;
		}

		/// <inheritdoc /> 
		public bool IsInteractive
		{
			// We can interact with the user since we can 
			// show dialogs if needed.
			get { return true; }
		}
	}
}
