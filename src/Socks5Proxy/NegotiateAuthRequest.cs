/*
 * Builds the SOCKS5 greeting that offers the proxy the authentication methods this client
 * supports.
 */
using System.Collections.Generic;
using System.IO;
using Limilabs.Proxy.Socks5Proxy.Constants;

namespace Limilabs.Proxy.Socks5Proxy
{
    class NegotiateAuthRequest
    {
        #region Member fields

        private readonly List<Socks5AuthMethod> _methods = new List<Socks5AuthMethod>();

        #endregion

        #region Constructors

        /// <summary>
        /// Exactly two methods are added, no authentication and username/password, and nothing else
        /// changes the list, so Write always sends four bytes.
        /// </summary>
        public NegotiateAuthRequest()
        {
            _methods.Add(Socks5AuthMethod.NoAuthenticationRequired);
            _methods.Add(Socks5AuthMethod.UsernamePassword);
        }

        #endregion

        #region Public Methods

        public void Write(Stream stream)
        {
            stream.WriteByte(0x05); // Version, should be always 0x05
            // The count byte tells the server how many method bytes follow.
            stream.WriteByte((byte)_methods.Count);

            foreach (Socks5AuthMethod method in _methods)
            {
                stream.WriteByte((byte)method);
            }
        }

        #endregion
    }
}
