using System;
using System.IO;
using System.Security;
using AccountRight.UpdateServices.Model;
using AccountRight.UpdateServices.Security;
using Xunit;

namespace AccountRight.UpdateServices.Tests
{
    /// <summary>
    /// The jobs of the library, run through the example host against the update service stand-in.
    /// </summary>
    public class UpdateJobsTests
    {
        [Theory]
        [InlineData(11, "2021.1.0.0", ProgramUpdateStatus.UpdateAvailable)]
        [InlineData(11, "2021.2.0.0", ProgramUpdateStatus.Unavailable)]
        [InlineData(99, "2021.1.0.0", ProgramUpdateStatus.GetUpdateInformationFailed)]
        public void CheckOffersOnlyANewerVersionOfAKnownProduct(int product, string version, ProgramUpdateStatus expected)
        {
            using (var service = new ServedUpdate())
            {
                var request = new UpdateRequest
                {
                    ServiceUrl = service.Url, CountryCode = "AU", ProductCode = product, SerialNumber = "1234",
                    VersionOfProduct = Version.Parse(version), FileVersion = Version.Parse(version), InstalledVersions = new Version[0]
                };
                var state = new ProductUpdateService(new JsonObjectConverter(), new Example.Program(null, service.Output), new EnvironmentWrapper()).GetState(request);

                Assert.Equal(expected, state.Status);
            }
        }

        [Theory]
        [InlineData(false, ProgramUpdateStatus.InstallerLaunched)]
        [InlineData(true, ProgramUpdateStatus.InstallerLaunchedFailed)]
        public void AcceptedUpdateIsShownDownloadedAndLaunchedOnlyWhenItsSignatureVerifies(bool alteredAfterSigning, ProgramUpdateStatus expected)
        {
            using (var service = new ServedUpdate())
            {
                if (alteredAfterSigning)
                {
                    var bytes = File.ReadAllBytes(service.Installer);
                    // One byte of the served copy changes after signing, so the file no longer
                    // matches its signature. The test still expects the download to match the
                    // served file byte for byte, and expects only the launch to fail.
                    bytes[0x60] ^= 1;
                    File.WriteAllBytes(service.Installer, bytes);
                }

                var info = service.Run("u\n");

                Assert.Equal(expected, info.Status);
                Assert.Contains("Software update: A new version is ready", service.Output.ToString());
                Assert.Contains("Downloaded ", service.Output.ToString());
                var downloaded = Path.Combine(service.Folder, "downloads", DownloadStatusManager.DOWNLOAD_SUBFOLDER, "Setup.exe");
                Assert.Equal(File.ReadAllBytes(service.Installer), File.ReadAllBytes(downloaded));
            }
        }

        [Fact]
        public void LauncherRefusesAnUnsignedFile()
        {
            // The test assembly's own file is the file that the launcher is expected to refuse.
            var unsigned = typeof(UpdateJobsTests).Assembly.Location;

            Assert.Throws<SecurityException>(() => new ExeLauncher(new SecurityVerifier()).Launch(unsigned));
        }

        [Fact]
        public void CancelledDownloadEndsAsDownloadCancelled()
        {
            // A 500 ms pause follows each of the four parts, so the download lasts about two
            // seconds while "c" already waits as the second input line. The cancel is therefore
            // read first.
            using (var service = new ServedUpdate(pauseMilliseconds: 500))
            {
                var info = service.Run("u\nc\n");

                Assert.Equal(ProgramUpdateStatus.DownloadCancelled, info.Status);
            }
        }

        [Fact]
        public void DeferredUpdateIsShownAgainFromStorageWithTheDeferBar()
        {
            using (var service = new ServedUpdate())
            {
                // The first run reads "later", which isn't "u", so it defers. The second run gets
                // no input, and only the output written after the first run is checked for a
                // second notification.
                service.Run("later\n");
                var notified = service.Output.ToString();

                var info = service.Run("");

                Assert.Equal(ProgramUpdateStatus.Deferred, info.Status);
                Assert.True(info.ShouldShowDeferBar);
                Assert.Equal("An update is waiting for you.", info.DeferBarText);
                Assert.DoesNotContain("Software update", service.Output.ToString().Substring(notified.Length));
            }
        }

        [Fact]
        public void SavedStateComesBackInTheNextRunUntilCleared()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "state.json");
            var request = new UpdateRequest {CountryCode = "AU", ProductCode = 11, FileVersion = new Version(2021, 1)};
            var state = new UpdateState(ProgramUpdateStatus.Deferred, new UpdateInformation {Version = new VersionInformation {Title = "2021.2"}},
                                        new VersionInformation {Title = "2021.1"}, new DateTime(2026, 12, 1, 8, 30, 0));
            new UpdateStateStore(new LocalStorage<UpdateStateStoreItem>(file)).SaveState(request, state);

            var storage = new LocalStorage<UpdateStateStoreItem>(file);
            storage.LoadFromDisk();
            var store = new UpdateStateStore(storage);

            // The state read back is a new object built from the file, so Assert.Equal relies on
            // UpdateState comparing by value.
            Assert.Equal(state, store.GetState(request));
            store.ClearState(request);
            Assert.Null(store.GetState(request));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }
    }
}
