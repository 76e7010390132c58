using System.IO;
using System.Linq;
using System.Text;
using Limilabs.Proxy.Socks4Proxy.Constants;

namespace Limilabs.Proxy.Socks4Proxy
{
    /// <summary>
    /// SOCKS4a request: the address 0.0.0.1 tells the proxy to resolve the host name that follows the user id.
    /// </summary>
    class Socks4aCommandRequest
    {
        #region Member fields

        private readonly Socks4Cmd _command;
        private readonly string _destinationHost;
        private readonly int _destinationPort;
        private readonly string _userId;

        #endregion

        #region Constructors

        public Socks4aCommandRequest(Socks4Cmd command, string destinationHost, int destinationPort, string userId)
        {
            _command = command;
            _destinationHost = destinationHost;
            _destinationPort = destinationPort;
            _userId = userId;
        }

        #endregion

        #region Public Methods

        public void Write(Stream stream)
        {
            byte[] request = new byte[] { 0x04, (byte)_command, (byte)(_destinationPort >> 8), (byte)_destinationPort, 0, 0, 0, 1 }
                .Concat(Encoding.UTF8.GetBytes(_userId + "\0" + _destinationHost + "\0"))
                .ToArray();
            stream.Write(request, 0, request.Length);
        }

        #endregion
    }
}
