/*
 * Parses a proxy's HTTP reply from its already-split lines: the first line is read as a status
 * line into Code and Text, and all lines are kept for ToString. Malformed input raises
 * ProxyException rather than returning a partial object.
 */
using System;
using System.Collections.Generic;
using Limilabs.Proxy.Exceptions;
using Limilabs.Proxy.HttpProxy.Constants;

namespace Limilabs.Proxy.HttpProxy
{
    class HttpResponse
    {
        #region Properties

        public HttpResponseCode Code { get; private set; }
        public string Text { get; private set; }
        public List<string> Lines { get; private set; }

        #endregion

        #region Public methods

        public static HttpResponse Parse(List<string> lines)
        {
            if (lines.Count == 0)
                throw new ProxyException("No HTTP response received from proxy.");

            HttpResponse response = new HttpResponse();
            response.ParseHttp(lines[0]);
            response.Lines = lines;

            return response;
        }

        #endregion

        #region Private methods

        private void ParseHttp(string line)
        {
            line = line.Trim();
            // Splitting into at most three parts keeps the reason phrase whole, e.g. "HTTP/1.1 200
            // Connection established" gives code 200 and text "Connection established".
            var arr = line.Split(new[] { ' ' }, 3);
         
            if (!arr[0].ToUpperInvariant().StartsWith("HTTP"))
                throw new ProxyException("No HTTP response received from proxy. Server response: {0}.", line);

            if (arr.Length == 1)
                throw new ProxyException("Incorrect HTTP response received from proxy. Server response: {0}.", line);

            int code;
            if (!Int32.TryParse(arr[1], out code))
                throw new ProxyException("An invalid response code was received from proxy. Server response: {0}.",  line);

            // Any integer is cast, including values not named in HttpResponseCode.
            Code = (HttpResponseCode)code;

            // With only a version and a code, Text stays null.
            if (arr.Length == 3)
                Text = arr[2].Trim();
        }

        public override string ToString()
        {
            return string.Join("\r\n", Lines.ToArray());
        }

        #endregion
    }
}
