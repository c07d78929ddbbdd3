/*
 * Starts a background download of an installer and relays the web client's progress and completion
 * events to its own subscribers, with itself as sender. The constructor wires both relays.
 * BeginDownload returns the local path at once, before the transfer ends, and UpdateOrchestrator
 * later launches that path. CancelDownload requests a stop and reports a cancelled status.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace AccountRight.UpdateServices
{
    public class DownloadStatusManager : IDownloadManager, IDownloadStatus
    {
        public const string DOWNLOAD_SUBFOLDER = "Product Updates Installers";
        private readonly IWebClientWrapper _downloadWebClient;
        private readonly IFileSystemUtils _fileSystemUtils;

        public DownloadStatusManager(IWebClientWrapper downloadWebClient, IFileSystemUtils fileSystemUtils)
        {
            _downloadWebClient = downloadWebClient;
            _fileSystemUtils = fileSystemUtils;
            _downloadWebClient.DownloadFileCompleted += (sender, e) => downloadWebClient_DownloadFileCompleted(e);
            _downloadWebClient.DownloadProgressChanged += (sender, e) => downloadWebClient_DownloadProgressChanged(e);
        }

        public ProgramUpdateStatus CancelDownload()
        {
            // Returns DownloadCancelled right after asking to cancel, without waiting for the
            // transfer to stop.
            _downloadWebClient.CancelAsync();
            return ProgramUpdateStatus.DownloadCancelled;
        }

        /// <summary>
        /// Removes the whole download subfolder first, so any earlier installers there are deleted,
        /// then recreates it. Example: an address whose path ends /files/setup.exe, with location
        /// C:\Temp, gives C:\Temp\Product Updates Installers\setup.exe.
        /// </summary>
        public string BeginDownload(Uri address, string downloadLocalLocation)
        {
            var local_file_path = ConstructLocalFilePath(address, downloadLocalLocation);
            var local_download_directory = Path.GetDirectoryName(local_file_path);

            _fileSystemUtils.DeleteDirectoryRecursively(local_download_directory);            
            _fileSystemUtils.EnsureDirectoryExistForFile(local_file_path);

            // Sometimes ensure directory exist may not be fast enough to recognise our DOWNLOAD_SUBFOLDER.
            for (var times_to_ensure = 5; !Directory.Exists(local_download_directory) && times_to_ensure > 0; times_to_ensure--)
            {
                // This makes at most five extra attempts; if the folder is still missing, the
                // download starts anyway.
                _fileSystemUtils.EnsureDirectoryExistForFile(local_file_path);    
            }
           
            _downloadWebClient.DownloadFileAsync(address, local_file_path);
            return local_file_path;
        }

        private string ConstructLocalFilePath(Uri address, string downloadLocalLocation)
        {
            var local_file_name = Path.GetFileName(address.LocalPath);
            return Path.Combine(downloadLocalLocation, DOWNLOAD_SUBFOLDER, local_file_name);
        }

        public event AsyncCompletedEventHandler DownloadCompleted;

        private void downloadWebClient_DownloadFileCompleted(AsyncCompletedEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe on another thread from leaving a
            // null between the check and the call.
            var handler = DownloadCompleted;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        private void downloadWebClient_DownloadProgressChanged(DownloadProgressChangedEventArgs e)
        {
            var handler = DownloadProgressChanged;
            if (handler != null) handler(this, e);
        }
    }
}
