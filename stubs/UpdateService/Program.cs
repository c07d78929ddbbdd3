// Stand-in for the update web service, which can't be had here. Started with a loopback address to
// listen on, a catalogue file and a folder of files, it answers the updater's Info requests from the
// catalogue and sends the files slowly, in parts, so that a download shows progress and can be
// cancelled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using AccountRight.UpdateServices;
using AccountRight.UpdateServices.Model;
using Newtonsoft.Json;

namespace UpdateService
{
    public static class Program
    {
        private const int FileParts = 4;

        /// <summary>
        /// Arguments: address to listen on (http://127.0.0.1:8085/), catalogue file, folder of files,
        /// pause between the parts of a file in milliseconds.
        /// </summary>
        public static void Main(string[] args)
        {
            Start(args[0], args[1], args[2], int.Parse(args[3]));
            Console.WriteLine("Update service stand-in listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix, string catalogueFile, string filesFolder, int pauseMilliseconds)
        {
            // Keys are "country/product", and "country/product/Client" for the client installer update.
            var catalogue = JsonConvert.DeserializeObject<Dictionary<string, CatalogueEntry>>(File.ReadAllText(catalogueFile));
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Answer(context, catalogue, filesFolder, pauseMilliseconds));
                    }
                }
                catch (HttpListenerException)
                {
                    // Closed: the service stops.
                }
            }) {IsBackground = true}.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, Dictionary<string, CatalogueEntry> catalogue, string filesFolder, int pauseMilliseconds)
        {
            var response = context.Response;
            try
            {
                var segments = context.Request.Url.AbsolutePath.Split('/');
                if (segments.Length == 3 && segments[1] == "files")
                    SendFile(response, Path.Combine(filesFolder, segments[2]), pauseMilliseconds);
                else if (segments.Length > 8 && segments[1] == "updater" && segments[2] == "Info")
                    SendState(context, segments, catalogue);
                else
                    response.StatusCode = 404;
            }
            catch (Exception e) when (e is IOException || e is HttpListenerException)
            {
                // The client went away, as a cancelled download does.
            }
            finally
            {
                response.Close();
            }
        }

        /// <summary>
        /// Segments: updater/Info/country/product/serial/version/fileVersion/installed[/Client]; the
        /// versions are read from the end, since a blank serial number may leave no segment.
        /// </summary>
        private static void SendState(HttpListenerContext context, string[] segments, Dictionary<string, CatalogueEntry> catalogue)
        {
            var isClient = segments.Last() == "Client";
            var last = segments.Length - (isClient ? 2 : 1);
            CatalogueEntry entry;
            if (!catalogue.TryGetValue(segments[3] + "/" + segments[4] + (isClient ? "/Client" : ""), out entry))
            {
                context.Response.StatusCode = 404;
                return;
            }
            var requested = Version.Parse(segments[last - 2]);
            var installed = segments[last].Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).Select(Version.Parse);
            var newest = Version.Parse(entry.Version);
            var state = new UpdateState(ProgramUpdateStatus.Unavailable, null, null, DateTime.Now);
            if (newest > requested && !installed.Contains(newest))
            {
                entry.Information.InstallationFile.Location = new Uri(context.Request.Url, "/files/" + entry.File);
                state = new UpdateState(ProgramUpdateStatus.UpdateAvailable, entry.Information, new VersionInformation {Title = requested.ToString()}, DateTime.Now);
            }
            var body = Encoding.UTF8.GetBytes(new JsonObjectConverter().Convert(state));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        private static void SendFile(HttpListenerResponse response, string path, int pauseMilliseconds)
        {
            if (!File.Exists(path))
            {
                response.StatusCode = 404;
                return;
            }
            var data = File.ReadAllBytes(path);
            response.ContentLength64 = data.Length;
            var part = data.Length / FileParts + 1;
            for (var offset = 0; offset < data.Length; offset += part)
            {
                response.OutputStream.Write(data, offset, Math.Min(part, data.Length - offset));
                response.OutputStream.Flush();
                Thread.Sleep(pauseMilliseconds);
            }
        }

        private class CatalogueEntry
        {
            public string Version { get; set; }
            public string File { get; set; }
            public UpdateInformation Information { get; set; }
        }
    }
}
