using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Limilabs.Proxy.Socks5Proxy.Constants;

namespace Limilabs.Proxy.Socks5Proxy
{
    /// <summary>
    /// SOCKS5 CONNECT request; a destination that is no IP address goes as a name for the proxy to resolve.
    /// </summary>
    class CommandRequest
    {
        #region Member fields

        private readonly string _destinationHost;
        private readonly int _destinationPort;

        #endregion

        #region Constructors

        public CommandRequest(string destinationHost, int destinationPort)
        {
            _destinationHost = destinationHost;
            _destinationPort = destinationPort;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// See RFC 1928
        /// </summary>
        public void Write(Stream stream)
        {
            List<byte> request = new List<byte> { 0x05, 0x01, 0x00 }; // Version, CONNECT, reserved
            IPAddress address;
            if (IPAddress.TryParse(_destinationHost, out address))
            {
                request.Add((byte)(address.AddressFamily == AddressFamily.InterNetworkV6
                    ? Socks5AddrType.ADDRTYPE_IPV6
                    : Socks5AddrType.ADDRTYPE_IPV4));
                request.AddRange(address.GetAddressBytes());
            }
            else
            {
                byte[] name = Encoding.UTF8.GetBytes(_destinationHost);
                request.Add((byte)Socks5AddrType.ADDRTYPE_DOMAIN_NAME);
                request.Add((byte)name.Length);
                request.AddRange(name);
            }
            request.Add((byte)(_destinationPort >> 8));
            request.Add((byte)_destinationPort);
            stream.Write(request.ToArray(), 0, request.Count);
        }

        #endregion
    }
}
