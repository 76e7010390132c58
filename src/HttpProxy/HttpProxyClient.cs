using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Limilabs.Proxy.Exceptions;
using Limilabs.Proxy.HttpProxy.Constants;

namespace Limilabs.Proxy.HttpProxy
{
    /// <summary>
    /// Tunnels through an HTTP proxy with CONNECT.
    /// </summary>
    public class HttpProxyClient : ProxyClient
    {
        #region Constructors

        public HttpProxyClient(AddressFamily addressFamily, string proxyHost) : this(addressFamily, proxyHost, 8080)
        {
        }

        public HttpProxyClient(AddressFamily addressFamily, string proxyHost, int proxyPort)
            : base(addressFamily, proxyHost, proxyPort)
        {
        }

        #endregion

        #region Overrides

        internal override void Handshake(NetworkStream stream, string destinationHost, int destinationPort)
        {
            // An IPv6 literal goes in brackets (RFC 7230).
            string target = (destinationHost.Contains(":") ? "[" + destinationHost + "]" : destinationHost)
                            + ":" + destinationPort;
            byte[] request = Encoding.ASCII.GetBytes("CONNECT " + target + " HTTP/1.1\r\nHost: " + target + "\r\n\r\n");
            stream.Write(request, 0, request.Length);

            List<string> lines = new List<string>();
            string line;
            while ((line = ReadLine(stream)) != null && line.Length > 0)
            {
                lines.Add(line);
            }

            HttpResponse response = HttpResponse.Parse(lines);
            if (response.Code != HttpResponseCode.OK)
                throw new ProxyException(response.ToString());
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads one byte at a time, so that nothing past the reply is taken from the socket; null at
        /// the end of the stream.
        /// </summary>
        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                line.Append((char)b);
            }
            return b == -1 && line.Length == 0 ? null : line.ToString().TrimEnd('\r');
        }

        #endregion
    }
}
