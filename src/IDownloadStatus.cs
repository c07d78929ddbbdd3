/*
 * Declares a completion event that subscribers use to learn when a download ends.
 */
using System.ComponentModel;

namespace AccountRight.UpdateServices
{
    public interface IDownloadStatus
    {
        event AsyncCompletedEventHandler DownloadCompleted;
    }
}
