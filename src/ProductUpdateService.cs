/*
 * Fetches the current update state for a request from a web service and turns the JSON reply into
 * an UpdateState. GetState builds the address from the request, adds a hashed machine name and an
 * API key as headers, sets a timeout, and deserializes the body through the injected converter.
 * Network failures are logged and mapped to a shared failure state.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public class ProductUpdateService : IProductUpdateService
    {
        private const string UpdaterClientHostnameHeader = "updater-client-hostname";        
        private const string ValnevikApiKeyHeader = "x-myobapi-key";
        private const string ValnevikApiKey = "YOUR_API_KEY";
        /// <summary>
        /// Request timeouts are in milliseconds: 5 seconds normally, 60 seconds when the request
        /// asks to wait longer.
        /// </summary>
        public const int DefaultTimeout = 5000;
        public const int LongerTimeout = 60000;
        
        private readonly IJsonObjectConverter _converter;
        private readonly IExceptionLogger _exceptionLogger;
        private readonly IEnvironmentWrapper _environment;

        public ProductUpdateService(IJsonObjectConverter jsonConverter, IExceptionLogger exceptionLogger, IEnvironmentWrapper environment)
        {
            _converter = jsonConverter;
            _exceptionLogger = exceptionLogger;
            _environment = environment;
        }

        public UpdateState GetState(UpdateRequest updateRequest)
        {
            // A null or blank ServiceUrl returns the shared failure state before ResourceUri,
            // which would throw on a null url, is called.
            if(string.IsNullOrWhiteSpace(updateRequest.ServiceUrl)) {
                return UpdateState.FailedToGetUpdateInfo;
            }

            WebResponse web_response;
            try
            {
                var web_request = CreateWebRequest(updateRequest.ResourceUri());
                web_request.Headers.Add(UpdaterClientHostnameHeader, GetMachineNameDigest());
                web_request.Headers.Add(ValnevikApiKeyHeader, GetValnevikApiKeyHeader());
                web_request.Timeout = updateRequest.WaitForLonger?LongerTimeout:DefaultTimeout;
                web_response = web_request.GetResponse();
            }
            catch (WebException exception)
            {
                // Only WebException is caught. Failures while reading or deserializing the body
                // reach the caller.
                _exceptionLogger.LogWarning("Unable to get update information from web service.", exception);
                return UpdateState.FailedToGetUpdateInfo;
            }

            using (Stream response_stream = web_response.GetResponseStream())
            using (StreamReader response_stream_reader = new StreamReader(response_stream))
            {
                string response = response_stream_reader.ReadToEnd();
                return _converter.Convert(response);
            }
        }

        /// <summary>
        /// Being virtual, this lets a subclass supply its own request object for the address.
        /// </summary>
        protected virtual WebRequest CreateWebRequest(Uri uri)
        {
            return WebRequest.Create(uri);
        }

        private string GetMachineNameDigest()
        {
            // Upper-casing first makes the digest independent of the letter case of the machine
            // name.
            return ComputeMD5Hash(_environment.MachineName.ToUpper());
        }

        private string ComputeMD5Hash(string s)
        {
            // ASCII encoding turns any non-ASCII character into '?', and the 16-byte MD5 hash
            // becomes 32 uppercase hex characters, two per byte via "X2".
            byte[] hash = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(s));
            var stringBuilder = new StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                stringBuilder.Append(hash[i].ToString("X2"));
            }

            return stringBuilder.ToString();
        }

        private string GetValnevikApiKeyHeader()
        {
            return ValnevikApiKey;
        }
    }
}
