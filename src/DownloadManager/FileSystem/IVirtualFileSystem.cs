using System;

namespace AldaVio.DownloadManager.FileSystem
{
    /// <summary>
    /// Where downloads are written; a qualifier names a file in it.
    /// </summary>
    public interface IVirtualFileSystem
    {
        IVirtualFile CreateFile(string qualifier);
        IVirtualFile CreateFile(string qualifier, long length);

        /// <summary>
        /// Null when the file cannot be opened.
        /// </summary>
        IVirtualFile OpenFile(string qualifier);
        bool DeleteFile(string qualifier);
        IVirtualFileManager QualifierManager { get; }
    }

    public interface IVirtualFile : IDisposable
    {
        string Qualifier { get; }
        IVirtualFileSystem FileSystem { get; }
        void Write(byte[] buffer, int length, long offset);
    }

    /// <summary>
    /// Makes and checks the qualifiers of a file system.
    /// </summary>
    public interface IVirtualFileManager
    {
        bool IsInteractive { get; }
        bool IsQualifierAvailable(string qualifier);
        string CreateQualifier(string baseQualifier, string name);
        string GenerateQualifier(string baseQualifier, string contentType);
        string ObtainShortQualifier(string qualifier);
        VirtualFileChooseResult ChooseQualifier(string invalidQualifier, string dialogName, out string qualifier);
    }

    public enum VirtualFileChooseResult
    {
        Failed,
        Overwrite,
        Qualifier
    }
}
