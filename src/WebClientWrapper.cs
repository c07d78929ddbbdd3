/*
 * Wraps a WebClient created in the constructor so that downloads go through IWebClientWrapper.
 * Calls to start and cancel pass straight through, and the client's completion and progress events
 * are raised again with this wrapper as sender.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace AccountRight.UpdateServices
{
    public class WebClientWrapper : IWebClientWrapper
    {
        public event AsyncCompletedEventHandler DownloadFileCompleted;
        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        readonly WebClient _webClient;

        public WebClientWrapper()
        {
            _webClient = new WebClient();
            // The handlers are attached once, so every download on this client reports through the
            // same forwarding methods.
            _webClient.DownloadFileCompleted += (sender, e) => OnDownloadFileCompletedEvent(e);
            _webClient.DownloadProgressChanged += (sender, e) => OnDownloadProgressChanged(e);
        }

        public void DownloadFileAsync(Uri uri, string filename)
        {
            // Returns at once; the outcome, whether success, error or cancellation, arrives
            // through DownloadFileCompleted.
            _webClient.DownloadFileAsync(uri, filename);
        }

        public void CancelAsync()
        {
            // A cancelled download still completes, raising DownloadFileCompleted with Cancelled
            // set.
            _webClient.CancelAsync();
        }

        protected void OnDownloadFileCompletedEvent(AsyncCompletedEventArgs e)
        {
            // The event is raised only when a handler is subscribed; with none, the completion is
            // dropped.
            if (DownloadFileCompleted != null)
                DownloadFileCompleted(this, e);
        }

        void OnDownloadProgressChanged(DownloadProgressChangedEventArgs e)
        {
            // Progress updates are likewise dropped when nobody is subscribed.
            if (DownloadProgressChanged != null)
                DownloadProgressChanged(this, e);
        }
    }
}
