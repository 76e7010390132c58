/*
 * Reads a SOCKS4 reply from the proxy stream and turns its reply code into readable error text.
 * Read consumes the fixed reply layout in order: version byte, reply code, two-byte port, then
 * IPv4 address, so the stream must be positioned at the start of the reply.
 */
using System.IO;
using System.Net;
using Limilabs.Proxy.Infrastructure;
using Limilabs.Proxy.Socks4Proxy.Constants;

namespace Limilabs.Proxy.Socks4Proxy
{
    class CommandResponse
    {
        #region Properties

        public Socks4CmdReply ReplyCode { get; set; }
        public IPAddress Address { get; set; }
        public int Port { get; set; }

        #endregion

        #region Static Methods

        public static CommandResponse Read(Stream stream)
        {
            NetworkBinaryReader reader = new NetworkBinaryReader(stream);
            CommandResponse response = new CommandResponse();

            // The version byte is read only to advance the stream and is not checked.
            stream.ReadByte(); // version, should be always 0x00

            response.ReplyCode = (Socks4CmdReply)(byte)stream.ReadByte();

            response.Port = reader.ReadUInt16();

            response.Address = reader.ReadIPv4();

            return response;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only the three rejection codes get specific text; any other code falls to the default
        /// message, which prints the enum value.
        /// </summary>
        public string GetErrorMessage()
        {
            switch (ReplyCode)
            {
                case Socks4CmdReply.REJECTED_OR_FAILED:
                    return "The connection request was rejected or failed";

                case Socks4CmdReply.REJECTED_CANNOT_CONNECT_TO_IDENTD:
                    return "The connection request was rejected because SOCKS destination cannot connect to identd on the client";

                case Socks4CmdReply.REJECTED_DIFFERENT_IDENTD:
                    return "The  connection request rejected because the client program and identd report different user-ids";

                default:
                    return
                        $"The proxy client received an unknown reply with the code value '{ReplyCode}' from the proxy destination";
            }
        }

        #endregion
    }
}
