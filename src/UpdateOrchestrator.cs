/*
 * Runs one update pass in two calls. Start loads the update state, and Finish walks that state
 * through the notify, download, cancel, save and launch steps, then returns a view for the UI.
 * Start must run before Finish, because Finish reads the request and state that Start stores.
 * Status carries each step's result to the later checks in the same call.
 */
using System;
using System.Security;
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public class UpdateOrchestrator : IUpdateOrchestrator
    {
        private readonly IUpdaterUICallback _uiCallback;
        private readonly IUpdateStateService _updateStateService;
        private readonly IDownloadManager _downloadManager;
        private readonly IExeLauncher _exeLauncher;
        private readonly IExceptionLogger _exceptionLogger;
        private UpdateRequest _request;
        private UpdateState _state;

        public UpdateOrchestrator(IUpdaterUICallback uiCallback, IUpdateStateService updateStateService,
                                  IDownloadManager downloadManager, IExeLauncher exeLauncher, IExceptionLogger exceptionLogger)
        {
            _uiCallback = uiCallback;
            _updateStateService = updateStateService;
            _downloadManager = downloadManager;
            _exeLauncher = exeLauncher;
            _exceptionLogger = exceptionLogger;
        }

        public void Start(UpdateRequest request)
        {
            _state = UpdateState.Unavailable;
            try
            {
                _request = request;
                // A read-only request skips loading and keeps the Unavailable state, so Finish
                // then only wraps it.
                if (!request.IsReadOnly)
                    _state = _updateStateService.GetUpdateState(_request);
            }
            catch (Exception e)
            {
                // If loading fails, the pass goes on from the shared Failed state; the shared
                // Unavailable instance is left as it is.
                _state = UpdateState.Failed;
                _exceptionLogger.LogWarning("Software Update Failed.", e);
            }
        }

        public IUpdateInfo Finish(object updateContext)
        {
            try
            {
                string downloadedFileLocation = null;
                // The checks run in this order so that one call can chain steps. For example:
                // UpdateAvailable, then ShowNotify returns Download, ShowDownload returns
                // CancelDownload, CancelDownload gives DownloadCancelled, and that state is saved.
                if (_state.Status == ProgramUpdateStatus.UpdateAvailable)
                {
                    _state.Status = _uiCallback.ShowNotify(_state, updateContext);
                }

                if (_state.Status == ProgramUpdateStatus.Download)
                {
                    // downloadedFileLocation is set only here, so the launch below gets a path
                    // only when this branch ran earlier in the same call.
                    downloadedFileLocation = _downloadManager.BeginDownload(_state.Information.InstallationFile.Location, _request.DownloadFolder);
                    _state.Status = _uiCallback.ShowDownload(_state, _downloadManager);
                }
                if (_state.Status == ProgramUpdateStatus.CancelDownload)
                {
                    _state.Status = _downloadManager.CancelDownload();
                }
                // Only these three statuses are passed to SetUpdateState; they are also the ones
                // for which UpdateInfo.ShouldShowDeferBar is true.
                if (_state.Status == ProgramUpdateStatus.Deferred ||
                    _state.Status == ProgramUpdateStatus.DownloadCancelled || _state.Status == ProgramUpdateStatus.DownloadFailed)
                {
                    _updateStateService.SetUpdateState(_request, _state);
                }
                if (_state.Status == ProgramUpdateStatus.Downloaded)
                {
                    _state.Status = _exeLauncher.Launch(downloadedFileLocation);
                }
            }
            catch (SecurityException)
            {
                // A failed signature check from ExeLauncher lands here and, unlike other
                // exceptions, is not logged.
                _state.Status = ProgramUpdateStatus.InstallerLaunchedFailed;
            }
            catch (Exception e)
            {
                _state.Status = ProgramUpdateStatus.Failed;
                _exceptionLogger.LogWarning("Software Updater failed to finish.", e);
            }
            // A new view is returned on every call, wrapping the same state object, even after a
            // caught exception.
            return new UpdateInfo(_state);
        }
    }
}
