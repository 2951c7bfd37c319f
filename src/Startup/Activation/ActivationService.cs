/*
 * Receives calls from another process through IPC remoting, since it derives from
 * MarshalByRefObject, and turns them into actions in the running program. Ping lets a caller test
 * that the object answers, Activate brings the main form forward, and AddUrl turns a URL into a
 * configured download. Remoting calls arrive off the UI thread, so each form action is marshalled
 * onto the main form's thread with Invoke.
 */
using AldaVio.DownloadManager;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Presentation;
using AldaVio.Workspace.ComponentModel;
using System;
using System.Windows.Forms;

namespace AldaVio.Startup.Activation
{
    public class ActivationService : MarshalByRefObject, IActivationService
    {
        public ActivationService()
        {
        }

        public void AddUrl(string url)
        {
            InternalAddUrl(url);
        }

        public void Ping()
        {
        }

        public void Activate()
        {
            // Invoke needs a created window handle, so with no form or no handle the request is
            // dropped.
            if (Program.Environment.MainForm != null && Program.Environment.MainForm.IsHandleCreated)
            {
                Program.Environment.MainForm.Invoke(new MethodInvoker(() => Program.Environment.MainForm.Activate()));
            }
        }

        void InternalAddUrl(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                MethodInvoker invoker = () =>
                {
                    Uri result;
                    if (Uri.TryCreate(url, UriKind.Absolute, out result))
                    {
                        var properties = new DownloadProperties { Url = result };
                        var analyzer = new UrlAnalyzer(true);
                        analyzer.InitializeDownload(properties, null, result);

                        // Switching pages first makes CurrentPage the download page that the cast
                        // below expects.
                        Program.Environment.MainForm.ChangeCurrentPage(Page.DownloadManager);
                        ((DownloadPage)Program.Environment.MainForm.CurrentPage).ConfigureDownloads(new DownloadProperties[] { properties });
                    }
                };

                Program.Environment.MainForm.Invoke(invoker);
            }
        }
    }
}
