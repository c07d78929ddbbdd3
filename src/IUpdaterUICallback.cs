/*
 * Declares the UI hooks for the notify and download views; each hook is given the current state
 * and returns a status, and the download view also receives a download manager it can use to
 * cancel.
 */
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public interface IUpdaterUICallback
    {
        ProgramUpdateStatus ShowNotify(UpdateState state, object updateContext);
        ProgramUpdateStatus ShowDownload(UpdateState state, IDownloadManager downloadManager);
    }
}
