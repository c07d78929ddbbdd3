/*
 * Puts the WebClient asynchronous file download behind an interface: start a download to a file,
 * cancel it, and receive progress and completion events.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace AccountRight.UpdateServices
{
    public interface IWebClientWrapper
    {
        event AsyncCompletedEventHandler DownloadFileCompleted;
        event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        void DownloadFileAsync(Uri uri, string filename);
        void CancelAsync();
    }
}
