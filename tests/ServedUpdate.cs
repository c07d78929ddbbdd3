using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace AccountRight.UpdateServices.Tests
{
    /// <summary>
    /// The update service stand-in on a free loopback port, serving a copy of the signed installer
    /// stand-in (made by stubs/build.sh) from a temporary folder, and the example host run against it.
    /// </summary>
    internal sealed class ServedUpdate : IDisposable
    {
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly string Url;
        public readonly string Installer;
        public readonly StringWriter Output = new StringWriter();
        private readonly HttpListener _listener;

        public ServedUpdate(int pauseMilliseconds = 0)
        {
            Installer = Path.Combine(Folder, "files", "Setup.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(Installer));
            File.Copy(Path.Combine(Stubs, "out", "files", "Setup.exe"), Installer);
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint) port.LocalEndpoint).Port + "/";
            port.Stop();
            _listener = UpdateService.Program.Start(Url, Path.Combine(Stubs, "UpdateService", "catalogue.json"), Path.GetDirectoryName(Installer), pauseMilliseconds);
        }

        /// <summary>
        /// One run of the example host for version 2021.1 of product 11 in AU, answering its
        /// prompts from the input.
        /// </summary>
        public IUpdateInfo Run(string input, string serviceUrl = null, string option = "")
        {
            var args = new[] {serviceUrl ?? Url, "AU", "11", "1234", "2021.1.0.0", "2021.1.0.0", "", Path.Combine(Folder, "downloads"), option};
            return new Example.Program(new StringReader(input), Output).Run(args);
        }

        public void Dispose()
        {
            _listener.Close();
            Directory.Delete(Folder, true);
        }
    }
}
