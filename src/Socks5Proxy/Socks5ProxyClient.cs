using System.IO;
using System.Net.Sockets;
using Limilabs.Proxy.Exceptions;
using Limilabs.Proxy.Socks5Proxy.Constants;

namespace Limilabs.Proxy.Socks5Proxy
{
    /// <summary>
    /// Connects through a SOCKS5 proxy, with a user name and password when the proxy asks for them.
    /// </summary>
    public class Socks5ProxyClient : ProxyClient
    {
        #region Properties

        public string UserName { get; set; } = "";

        public string Password { get; set; } = "";

        #endregion

        #region Constructors

        public Socks5ProxyClient(AddressFamily addressFamily, string proxyHost) : this(addressFamily, proxyHost, 1080)
        {
        }

        public Socks5ProxyClient(AddressFamily addressFamily, string proxyHost, int proxyPort)
            : base(addressFamily, proxyHost, proxyPort)
        {
        }

        #endregion

        #region Overrides

        internal override void Handshake(NetworkStream stream, string destinationHost, int destinationPort)
        {
            // Sent in one piece: some proxies take the greeting from a single read.
            MemoryStream greeting = new MemoryStream();
            new NegotiateAuthRequest().Write(greeting);
            stream.Write(greeting.ToArray(), 0, (int)greeting.Length);
            switch (NegotiateAuthResponse.Read(stream).AcceptedMethod)
            {
                case Socks5AuthMethod.NoAuthenticationRequired:
                    break;

                case Socks5AuthMethod.UsernamePassword:
                    new UsernamePasswordRequest(UserName, Password).Write(stream);
                    if (!BoolResponse.Read(stream).Success)
                        throw new ProxyException("The proxy refused the user name and password");
                    break;

                default:
                    throw new ProxyException("The proxy accepted none of the offered authentication methods");
            }

            new CommandRequest(destinationHost, destinationPort).Write(stream);
            CommandResponse response = CommandResponse.Read(stream);
            if (response.ReplyCode != Socks5CmdReply.SUCCEEDED)
                throw new ProxyException(response.GetErrorMessage());
        }

        #endregion
    }
}
