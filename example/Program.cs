// The host's part of an update, as a desktop program does it: it creates the library's classes,
// runs one update for the request in its arguments, and shows the library's views on the console.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using AccountRight.UpdateServices;
using AccountRight.UpdateServices.Model;
using AccountRight.UpdateServices.Security;

namespace Example
{
    /// <summary>
    /// Program fills both interfaces it implements: it goes to ProductUpdateService as the logger
    /// and to UpdateOrchestrator in both roles, so the library's prompts and warnings all come back
    /// to this object's input and output.
    /// </summary>
    public class Program : IUpdaterUICallback, IExceptionLogger
    {
        /// <summary>
        /// Answers are read one line at a time. ShowNotify takes the first line and ShowDownload's
        /// reading thread takes the next, which is why a test feeds "u\nc\n" to accept and then
        /// cancel.
        /// </summary>
        private readonly TextReader _input;
        private readonly TextWriter _output;
        private readonly ManualResetEvent _downloadEnded = new ManualResetEvent(false);
        private AsyncCompletedEventArgs _downloadResult;

        public Program(TextReader input, TextWriter output)
        {
            _input = input;
            // The synchronized wrapper lets progress lines from the download events and prompt
            // lines from other threads be written without mixing within one line.
            _output = TextWriter.Synchronized(output);
        }

        /// <summary>
        /// Arguments: service URL, country, product code, serial number, version, file version,
        /// installed versions (comma-joined), download folder, then --read-only, --resuming or
        /// --client where wanted.
        /// </summary>
        public static void Main(string[] args)
        {
            new Program(Console.In, Console.Out).Run(args);
        }

        public IUpdateInfo Run(string[] args)
        {
            // Arguments are positional, so fewer than eight throws, and int.Parse and
            // Version.Parse throw on bad text. The installed list drops empty pieces, so "" gives
            // no versions and "2020.1,2020.2" gives two. A flag counts only as a whole, exact
            // argument, found at any position.
            var request = new UpdateRequest
            {
                ServiceUrl = args[0],
                CountryCode = args[1],
                ProductCode = int.Parse(args[2]),
                SerialNumber = args[3],
                VersionOfProduct = Version.Parse(args[4]),
                FileVersion = Version.Parse(args[5]),
                InstalledVersions = args[6].Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).Select(Version.Parse).ToList(),
                DownloadFolder = args[7],
                IsReadOnly = args.Contains("--read-only"),
                IsResuming = args.Contains("--resuming"),
                IsClientInstallerUpdate = args.Contains("--client")
            };
            // The saved state sits in the download folder and is loaded before anything reads it,
            // so a deferral saved by an earlier run in the same folder is seen by this one.
            var storage = new LocalStorage<UpdateStateStoreItem>(Path.Combine(request.DownloadFolder, "update-state.json"));
            storage.LoadFromDisk();
            var downloads = new DownloadStatusManager(new WebClientWrapper(), new FileSystemUtils());
            // BeginDownload runs before ShowDownload, so the end of a download is caught from here on.
            downloads.DownloadCompleted += (sender, e) =>
            {
                // The result is stored before Set, so the waiting prompt never wakes without a
                // result to read.
                _downloadResult = e;
                _downloadEnded.Set();
            };
            downloads.DownloadProgressChanged += (sender, e) => _output.WriteLine("Downloaded {0} of {1} bytes", e.BytesReceived, e.TotalBytesToReceive);
            var stateService = new UpdateStateService(new ProductUpdateService(new JsonObjectConverter(), this, new EnvironmentWrapper()), new UpdateStateStore(storage), new Clock());
            var orchestrator = new UpdateOrchestrator(this, stateService, downloads, new ExeLauncher(new SecurityVerifier()), this);

            orchestrator.Start(request);
            var info = orchestrator.Finish(null);
            _output.WriteLine("Status: {0}", info.Status);
            if (info.ShouldShowDeferBar)
                _output.WriteLine("Defer bar: {0} [{1}]", info.DeferBarText, info.DeferBarUpdateButtonText);
            return info;
        }

        /// <summary>
        /// Only an exact "u" chooses Download. Any other line, an empty one, or the null that
        /// ReadLine returns at the end of the input gives Deferred.
        /// </summary>
        public ProgramUpdateStatus ShowNotify(UpdateState state, object updateContext)
        {
            IUpdateInfo info = new UpdateInfo(state);
            _output.WriteLine("{0}: {1}", info.TitleOfNotificationWindow, info.HeadingOfNotificationWindow);
            _output.WriteLine(info.HTMLForNotificationWindowDetail);
            _output.WriteLine("Installed: {0}; new: {1}; size: {2}", info.ExistingVersionDetails, info.NewVersionDetailText, info.DownloadSizeText);
            _output.WriteLine("{0}: {1}", info.MoreInfoLabelText, info.MoreInfoURL);
            _output.WriteLine("u = {0} ({1}); anything else = {2}", info.UpdateButtonText, info.UpdateButttonDetailText, info.ReminderButtonText);
            return _input.ReadLine() == "u" ? ProgramUpdateStatus.Download : ProgramUpdateStatus.Deferred;
        }

        /// <summary>
        /// The download is already under way, so this blocks until it ends or a "c" line is typed.
        /// WaitAny returns the lowest index among signalled handles, so a download that has ended
        /// wins over a cancel typed at the same moment.
        /// </summary>
        public ProgramUpdateStatus ShowDownload(UpdateState state, IDownloadManager downloadManager)
        {
            IUpdateInfo info = new UpdateInfo(state);
            _output.WriteLine("{0}: {1}", info.DownloadScreenCaption, info.DownloadScreenHeading);
            _output.WriteLine(info.DownloadScreenText);
            _output.WriteLine("c = cancel the download");
            var cancelTyped = new ManualResetEvent(false);
            // It is a background thread, so a ReadLine still waiting when the program ends doesn't
            // keep the process alive. At the end of the input it reads null and never signals
            // cancel.
            new Thread(() =>
            {
                if (_input.ReadLine() == "c") cancelTyped.Set();
            }) {IsBackground = true}.Start();

            if (WaitHandle.WaitAny(new WaitHandle[] {_downloadEnded, cancelTyped}) == 1)
                return ProgramUpdateStatus.CancelDownload;
            return _downloadResult.Error != null ? ProgramUpdateStatus.DownloadFailed : ProgramUpdateStatus.Downloaded;
        }

        public void LogWarning(string message, Exception exception)
        {
            _output.WriteLine("Warning: {0} {1}", message, exception.Message);
        }
    }
}
