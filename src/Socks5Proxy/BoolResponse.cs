/*
 * Reads the two-byte RFC 1929 username/password reply and reduces it to a success flag.
 */
using System.IO;
using Limilabs.Proxy.Infrastructure;
using Limilabs.Proxy.Socks5Proxy.Constants;

namespace Limilabs.Proxy.Socks5Proxy
{
    class BoolResponse
    {
        #region Properties

        public bool Success { get; private set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// See RFC 1929
        /// </summary>
        public static BoolResponse Read(Stream stream)
        {
            BoolResponse response = new BoolResponse();

            stream.ReadByte(); // version, should be always 0x01

            // Only status 0x00 is success; any other value, including -1 when the stream has
            // ended, counts as failure.
            int status = stream.ReadByte();
            response.Success = status == 0x00;

            return response;
        }

        #endregion
    }
}
