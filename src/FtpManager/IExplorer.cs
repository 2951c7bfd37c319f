using System;
namespace AldaVio.FtpManager
{
    /// <summary>
    /// Receives what FtpExplorer reads from a folder listing; called from its worker thread.
    /// </summary>
    public interface IExplorer
    {
        void Clear();
        void StartListing(int count);
        void ListNode(FileNode node);
        void ListError(string error);
        void FinishListing();
    }
}
