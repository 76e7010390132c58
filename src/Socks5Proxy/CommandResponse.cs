/*
 * Reads a SOCKS5 reply from the proxy stream and exposes its reply code, bound address and port,
 * with readable text for failure codes. Read must start at the first reply byte and consumes
 * fields in RFC 1928 order; GetAddress then returns whichever of Address or DomainName the address
 * type filled.
 */
using System.IO;
using System.Net;
using System.Text;
using Limilabs.Proxy.Infrastructure;
using Limilabs.Proxy.Socks5Proxy.Constants;

namespace Limilabs.Proxy.Socks5Proxy
{
    class CommandResponse
    {
        #region Properties

        public Socks5CmdReply ReplyCode { get; private set; }

        public IPAddress Address { get; private set; }

        public string DomainName { get; private set; }

        public int Port { get; private set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// See RFC 1928
        /// </summary>
        public static CommandResponse Read(Stream stream)
        {
            NetworkBinaryReader reader = new NetworkBinaryReader(stream);
            CommandResponse response = new CommandResponse();

            reader.ReadByte(); // version, should be always 0x05

            response.ReplyCode = (Socks5CmdReply)reader.ReadByte();

            // Skipped like the version byte; neither is validated.
            reader.ReadByte(); // RFC 1928: reserved, must be 0x00

            // The address type decides both how many address bytes follow and which property gets
            // set.
            Socks5AddrType addrType = (Socks5AddrType)reader.ReadByte();
            switch (addrType)
            {
                case Socks5AddrType.ADDRTYPE_DOMAIN_NAME:
                    // Domain names are prefixed by a single length byte, so a name is at most 255
                    // bytes.
                    int domainLen = reader.ReadByte();
                    response.DomainName = reader.ReadText(domainLen, Encoding.Default);
                    response.Port = reader.ReadUInt16();
                    break;

                case Socks5AddrType.ADDRTYPE_IPV4:
                    response.Address = reader.ReadIPv4();
                    response.Port = reader.ReadUInt16();
                    break;

                case Socks5AddrType.ADDRTYPE_IPV6:
                    response.Address = reader.ReadIPv6();
                    response.Port = reader.ReadUInt16();
                    break;
            }

            // An unknown address type reads no address or port, leaving Address and DomainName
            // null and Port zero, with the rest of the reply left unread on the stream.
            return response;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Maps the failure codes to fixed messages; any other code gets the default text with the
        /// enum value.
        /// </summary>
        public string GetErrorMessage()
        {
            switch (ReplyCode)
            {
                case Socks5CmdReply.GENERAL_SOCKS_SERVER_FAILURE:
                    return "General socks destination failure occurred";

                case Socks5CmdReply.CONNECTION_NOT_ALLOWED_BY_RULESET:
                    return "The connection is not allowed by proxy destination rule set";

                case Socks5CmdReply.NETWORK_UNREACHABLE:
                    return "The network was unreachable";

                case Socks5CmdReply.HOST_UNREACHABLE:
                    return "The host was unreachable";

                case Socks5CmdReply.CONNECTION_REFUSED:
                    return "The connection was refused by the remote network";

                case Socks5CmdReply.TTL_EXPIRED:
                    return "The time to live (TTL) has expired";

                case Socks5CmdReply.COMMAND_NOT_SUPPORTED:
                    return "The command issued by the proxy client is not supported by the proxy destination";

                case Socks5CmdReply.ADDRESS_TYPE_NOT_SUPPORTED:
                    return "The address type specified is not supported";

                default:
                    return $"Unknown reply with the code value '{ReplyCode}' was received";
            }
        }

        public string GetAddress()
        {
            // An IP address takes priority; otherwise the domain name is returned, which is null
            // if neither was read.
            if (Address != null)
                return Address.ToString();

            return DomainName;
        }

        #endregion
    }
}
