/*
 * Lets a caller start a download to a local path, or cancel it and get a status back.
 */
using System;

namespace AccountRight.UpdateServices
{
    public interface IDownloadManager
    {
        ProgramUpdateStatus CancelDownload();
        string BeginDownload(Uri address, string downloadLocalLocation);
    }
}
