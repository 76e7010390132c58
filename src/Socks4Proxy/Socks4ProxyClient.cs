using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Limilabs.Proxy.Exceptions;
using Limilabs.Proxy.Socks4Proxy.Constants;

namespace Limilabs.Proxy.Socks4Proxy
{
    /// <summary>
    /// Connects through a SOCKS4 proxy; the destination's name is resolved here to an IPv4 address.
    /// </summary>
    public class Socks4ProxyClient : ProxyClient
    {
        #region Properties

        public string UserId { get; set; } = "";

        #endregion

        #region Constructors

        public Socks4ProxyClient(AddressFamily addressFamily, string proxyHost) : this(addressFamily, proxyHost, 1080)
        {
        }

        public Socks4ProxyClient(AddressFamily addressFamily, string proxyHost, int proxyPort)
            : base(addressFamily, proxyHost, proxyPort)
        {
        }

        #endregion

        #region Overrides

        internal override void Handshake(NetworkStream stream, string destinationHost, int destinationPort)
        {
            SendCommand(stream, Socks4Cmd.CONNECT, destinationHost, destinationPort, UserId);
            CommandResponse response = CommandResponse.Read(stream);
            if (response.ReplyCode != Socks4CmdReply.REQUEST_GRANTED)
                throw new ProxyException(response.GetErrorMessage());
        }

        #endregion

        #region Internal Methods

        internal virtual void SendCommand(NetworkStream stream, Socks4Cmd command, string destinationHost,
                                          int destinationPort, string userId)
        {
            IPAddress address = null;
            try
            {
                address = Dns.GetHostAddresses(destinationHost)
                    .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            }
            catch (SocketException)
            {
                // A name that does not resolve has no IPv4 address either.
            }
            if (address == null)
                throw new ProxyException("No IPv4 address was found for '{0}'", destinationHost);

            byte[] request = new byte[] { 0x04, (byte)command, (byte)(destinationPort >> 8), (byte)destinationPort }
                .Concat(address.GetAddressBytes())
                .Concat(Encoding.UTF8.GetBytes(userId + "\0"))
                .ToArray();
            stream.Write(request, 0, request.Length);
        }

        #endregion
    }
}
