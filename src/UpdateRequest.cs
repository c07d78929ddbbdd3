/*
 * Carries the details of one update check and builds the web service address that
 * ProductUpdateService queries. ResourceUri combines ServiceUrl with the path from ResourcePath.
 * IsReadOnly and DownloadFolder are read by UpdateOrchestrator, and WaitForLonger by
 * ProductUpdateService.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AccountRight.UpdateServices
{
    public struct UpdateRequest
    {
        public string CountryCode { get; set; }
        public int ProductCode { get; set; }
        public string SerialNumber { get; set; }
        public Version VersionOfProduct { get; set; }
        public IEnumerable <Version> InstalledVersions { get; set; }
        public bool IsClientInstallerUpdate { get; set; }
        public Version FileVersion { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsResuming { get; set; }
        public string DownloadFolder { get; set; }
        public string ServiceUrl { get; set; }
        public bool WaitForLonger { get; set; }

        public Uri ResourceUri()
        {
            // Slashes are trimmed from both ends of the url and of its path before ResourcePath,
            // which starts with '/', is appended. For example, a url path of "/api/" becomes "api"
            // followed by "/updater/Info/...".
            var trimmed_url = ServiceUrl.Trim(new[] {'/'});
            UriBuilder uri_builder = new UriBuilder(trimmed_url);
            uri_builder.Path = uri_builder.Path.Trim(new[] { '/' })+ ResourcePath();
           
            return uri_builder.Uri;
        }

        public string ResourcePath()
        {
            // Example: CountryCode AU, ProductCode 12, SerialNumber S1, versions 1.0 and 2.0, and
            // installed versions 1.0 and 1.1, for a non-client update, give
            // /updater/Info/AU/12/S1/1.0/2.0/1.0,1.1. A client update appends /Client.
            // InstalledVersions must not be null, because Select is called on it.
            return String.Format("{0}/{1}/{2}/{3}/{4}/{5}/{6}{7}", "/updater/Info", CountryCode, ProductCode, SerialNumber,
                                 VersionOfProduct, FileVersion, string.Join(",", InstalledVersions.Select(t => t.ToString())),
                                 IsClientInstallerUpdate ? "/Client" : null);
        }

        public override string ToString()
        {
            return string.Format("CountryCode: {0}, ProductCode: {1}, SerialNumber: {2}, VersionOfProduct: {3}, InstalledVersions: {4}, IsClientUpdate: {5}, FileVersion: {6}, IsReadOnly: {7}, DownloadFolder: {8}, IsResuming: {9}, ServiceUrl: {10}",
                                 CountryCode, ProductCode, SerialNumber,
                                 VersionOfProduct, InstalledVersions, IsClientInstallerUpdate, FileVersion, IsReadOnly, DownloadFolder, IsResuming,
                                 ServiceUrl);
        }
    }
}
