/*
 * SOCKS4a client that reuses everything from Socks4ProxyClient and changes only the step that
 * writes the command, passing the destination host as a string to Socks4aCommandRequest.
 */
using System.Net.Sockets;
using Limilabs.Proxy.Socks4Proxy.Constants;

namespace Limilabs.Proxy.Socks4Proxy
{
    public class Socks4aProxyClient : Socks4ProxyClient
    {
        #region Constructors

        public Socks4aProxyClient(AddressFamily addressFamily, string proxyHost) : base(addressFamily, proxyHost)
        {
        }

        public Socks4aProxyClient(AddressFamily addressFamily, string proxyHost, int proxyPort)
            : base(
                addressFamily, proxyHost, proxyPort)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Writes the request straight to the proxy stream without flushing it or reading anything
        /// back.
        /// </summary>
        internal override void SendCommand(NetworkStream stream, Socks4Cmd command, string destinationHost,
                                           int destinationPort, string userId)
        {
            Socks4aCommandRequest request = new Socks4aCommandRequest(command, destinationHost, destinationPort,
                                                                      userId);
            request.Write(stream);
        }

        #endregion
    }
}
