/*
 * Reads the proxy's two-byte answer to the greeting and keeps the method it chose.
 */
using System.IO;
using Limilabs.Proxy.Infrastructure;
using Limilabs.Proxy.Socks5Proxy.Constants;

namespace Limilabs.Proxy.Socks5Proxy
{
    class NegotiateAuthResponse
    {
        #region Properties

        public Socks5AuthMethod AcceptedMethod { get; private set; }

        #endregion

        #region Public Methods

        public static NegotiateAuthResponse Read(Stream stream)
        {
            NegotiateAuthResponse response = new NegotiateAuthResponse();

            stream.ReadByte(); // version, should be always 0x05
            
            // Per RFC 1928 a server that accepts none of the offered methods sends 0xFF, which is
            // cast as-is.
            response.AcceptedMethod = (Socks5AuthMethod)(byte)stream.ReadByte();

            return response;
        }

        #endregion
    }
}
