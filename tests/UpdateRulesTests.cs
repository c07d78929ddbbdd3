using System;
using System.IO;
using AccountRight.UpdateServices.Model;
using Xunit;

namespace AccountRight.UpdateServices.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, through the real classes; only the live service and the
    /// clock are replaced.
    /// </summary>
    public class UpdateRulesTests
    {
        /// <summary>
        /// Now is fixed so that State(status, daysAgo) gives exact ages: daysAgo 14 stamps Now
        /// minus exactly 14 days, which the cases below treat as still recent enough.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2026, 12, 13, 12, 0, 0);
        private static readonly UpdateRequest Request = new UpdateRequest {CountryCode = "AU", ProductCode = 11, SerialNumber = "1234", FileVersion = new Version(2021, 1)};

        private class FixedClock : IClock
        {
            public DateTime Now() => UpdateRulesTests.Now;
        }

        private class AnsweringService : IProductUpdateService
        {
            public UpdateState State;
            public UpdateState GetState(UpdateRequest updateRequest) => State;
        }

        private static UpdateState State(ProgramUpdateStatus status, double daysAgo) =>
            new UpdateState(status, new UpdateInformation {Version = new VersionInformation {Title = "2021.2"}}, new VersionInformation {Title = "2021.1"}, Now.AddDays(-daysAgo));

        private static UpdateStateStore Store() =>
            new UpdateStateStore(new LocalStorage<UpdateStateStoreItem>(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "state.json")));

        /// <summary>
        /// Cases, read with State(): a resuming request goes to the service even when a day-old
        /// deferral is saved, and so does a request with nothing saved. A deferral saved 1 or 14
        /// days ago is kept over a working service, while one saved 15 days ago is passed over.
        /// When the service fails, the saved state is used, and the 15-day one comes back as
        /// UpdateAvailable.
        /// </summary>
        [Theory]
        [InlineData(true, 1, false, "service")]
        [InlineData(false, null, false, "service")]
        [InlineData(false, 15, true, "saved, offered again")]
        [InlineData(false, 15, false, "service")]
        [InlineData(false, 1, true, "saved")]
        [InlineData(false, 14, false, "saved")]
        public void StateComesFromTheServiceOrFromStorage(bool resuming, int? savedDaysAgo, bool serviceFails, string expected)
        {
            var store = Store();
            var saved = savedDaysAgo.HasValue ? State(ProgramUpdateStatus.Deferred, savedDaysAgo.Value) : null;
            if (saved != null) store.SaveState(Request, saved);
            var live = serviceFails ? UpdateState.FailedToGetUpdateInfo : State(ProgramUpdateStatus.UpdateAvailable, 0);
            var request = Request;
            request.IsResuming = resuming;

            var state = new UpdateStateService(new AnsweringService {State = live}, store, new FixedClock()).GetUpdateState(request);

            // Same, not Equal: the service's own object is expected back untouched.
            if (expected == "service") Assert.Same(live, state);
            if (expected == "saved") Assert.Equal(saved, state);
            if (expected == "saved, offered again")
                Assert.Equal(new UpdateState(ProgramUpdateStatus.UpdateAvailable, saved.Information, saved.ExistingVersion, saved.LastModified), state);
        }

        [Theory]
        [InlineData(ProgramUpdateStatus.DownloadCancelled)]
        [InlineData(ProgramUpdateStatus.DownloadFailed)]
        public void UnfinishedDownloadIsSavedAsDeferred(ProgramUpdateStatus status)
        {
            var store = Store();
            var state = State(status, 2);

            new UpdateStateService(new AnsweringService(), store, new FixedClock()).SetUpdateState(Request, state);

            // Both unfinished outcomes are expected to be stored as Deferred, with the other
            // fields, timestamp included, unchanged.
            Assert.Equal(State(ProgramUpdateStatus.Deferred, 2), store.GetState(Request));
        }

        /// <summary>
        /// The second case shows extra trailing slashes on the base collapsing to one, and
        /// "/Client" added for the client installer update. The two-part versions print as 2021.1,
        /// and the installed versions are joined with commas.
        /// </summary>
        [Theory]
        [InlineData("http://localhost:8085", false, "http://localhost:8085/updater/Info/AU/11/1234/2021.1/2021.1/2020.1,2020.2")]
        [InlineData("http://localhost:8085/base//", true, "http://localhost:8085/base/updater/Info/AU/11/1234/2021.1/2021.1/2020.1,2020.2/Client")]
        public void ResourceUriJoinsServiceUrlAndRequest(string serviceUrl, bool client, string expected)
        {
            var request = Request;
            request.ServiceUrl = serviceUrl;
            request.VersionOfProduct = new Version(2021, 1);
            request.InstalledVersions = new[] {new Version(2020, 1), new Version(2020, 2)};
            request.IsClientInstallerUpdate = client;

            Assert.Equal(expected, request.ResourceUri().ToString());
        }

        /// <summary>
        /// A serial of one space counts as non-activated. The key carries country, product and file
        /// version before that word.
        /// </summary>
        [Theory]
        [InlineData(" ", "AU/11/2021.1/non-activated")]
        [InlineData("1234", "AU/11/2021.1/activated")]
        public void ItemKeyTellsActivatedFromNonActivated(string serialNumber, string expected)
        {
            var request = Request;
            request.SerialNumber = serialNumber;

            Assert.Equal(expected, Store().GetItemKey(request));
        }

        [Fact]
        public void ConverterWritesTheStatusByNameAndReadsItBack()
        {
            var state = State(ProgramUpdateStatus.Deferred, 3);
            var converter = new JsonObjectConverter();

            var text = converter.Convert(state);

            // The status is expected as its name rather than its number, and the text must read
            // back to an equal state.
            Assert.Contains("\"Status\":\"Deferred\"", text);
            Assert.Equal(state, converter.Convert(text));
        }

        [Theory]
        [InlineData("--read-only", ProgramUpdateStatus.Unavailable)]
        [InlineData("", ProgramUpdateStatus.GetUpdateInformationFailed)]
        public void BlankServiceUrlFailsUnlessTheRequestIsReadOnly(string option, ProgramUpdateStatus expected)
        {
            using (var service = new ServedUpdate())
            {
                // An empty service URL is expected to give Unavailable with --read-only and
                // GetUpdateInformationFailed without it.
                Assert.Equal(expected, service.Run("", serviceUrl: "", option: option).Status);
            }
        }

        [Fact]
        public void UnreadableSavedStateFailsTheCheckAndLeavesALaterReadOnlyOneUnavailable()
        {
            using (var service = new ServedUpdate())
            {
                Directory.CreateDirectory(Path.Combine(service.Folder, "downloads"));
                // The file goes where Run looks for it, under the key this run's request yields
                // (file version 2021.1.0.0, serial 1234), but its Value isn't JSON. The normal run
                // is expected to end Failed and the read-only run Unavailable.
                File.WriteAllText(Path.Combine(service.Folder, "downloads", "update-state.json"), "[{\"Key\":\"AU/11/2021.1.0.0/activated\",\"Value\":\"not json\"}]");

                Assert.Equal(ProgramUpdateStatus.Failed, service.Run("").Status);
                Assert.Equal(ProgramUpdateStatus.Unavailable, service.Run("", option: "--read-only").Status);
            }
        }
    }
}
