/*
 * Maps a file's extension to a FileType through one static table, filled once before the class is
 * first used; any extension not in the table counts as Misc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network
{
    public static class FileTypeManager
    {
        /// <summary>
        /// Keys keep their leading dot, as FileInfo.Extension returns it, and compare without case,
        /// so ".MP4" and ".mp4" find the same type.
        /// </summary>
        private static Dictionary<string, FileType> extensions = new Dictionary<string, FileType>(StringComparer.OrdinalIgnoreCase);

        static FileTypeManager()
        {
            Add(FileType.Video, ".avi", ".mpg", ".mpeg", ".mp4", ".mkv", ".wmv", ".mov", ".flv", ".webm", ".3gp");
            Add(FileType.Audio, ".mp3", ".wav", ".ogg", ".wma", ".flac", ".aac", ".m4a");
            Add(FileType.Image, ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".ico");
            Add(FileType.Document, ".txt", ".pdf", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".rtf", ".htm", ".html", ".odt");
            Add(FileType.Archive, ".zip", ".rar", ".7z", ".gz", ".tar", ".bz2", ".tgz", ".iso");
            Add(FileType.Program, ".exe", ".msi", ".deb", ".rpm", ".dmg", ".apk", ".bat");
        }

        /// <summary>
        /// The indexer overwrites an existing key, so an extension listed twice takes the later
        /// type instead of throwing.
        /// </summary>
        private static void Add(FileType type, params string[] list)
        {
            foreach (string extension in list)
                extensions[extension] = type;
        }

        public static FileType DetermineFileType(FileInfo file)
        {
            FileType type;
            // For example, "clip.MKV" gives Video, while "notes", with an empty extension, gives
            // Misc.
            return extensions.TryGetValue(file.Extension, out type) ? type : FileType.Misc;
        }
    }
}
