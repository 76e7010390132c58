using System.Net.Sockets;

namespace Limilabs.Proxy
{
    /// <summary>
    /// Opens the socket to the proxy and runs the client's handshake on it.
    /// </summary>
    public abstract class ProxyClient
    {
        #region Member fields

        private readonly AddressFamily _addressFamily;
        private readonly string _proxyHost;
        private readonly int _proxyPort;

        #endregion

        #region Constructors

        internal ProxyClient(AddressFamily addressFamily, string proxyHost, int proxyPort)
        {
            _addressFamily = addressFamily;
            _proxyHost = proxyHost;
            _proxyPort = proxyPort;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the socket tunnelled to the destination; a refusal closes it and throws ProxyException.
        /// </summary>
        public Socket Connect(string destinationHost, int destinationPort)
        {
            Socket socket = new Socket(_addressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(_proxyHost, _proxyPort);
                Handshake(new NetworkStream(socket), destinationHost, destinationPort);
                return socket;
            }
            catch
            {
                socket.Close();
                throw;
            }
        }

        #endregion

        #region Internal Methods

        internal abstract void Handshake(NetworkStream stream, string destinationHost, int destinationPort);

        #endregion
    }
}
