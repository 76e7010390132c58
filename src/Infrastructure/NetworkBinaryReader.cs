using System.IO;
using System.Net;
using System.Text;

namespace Limilabs.Proxy.Infrastructure
{
    /// <summary>
    /// Reads values in network byte order; each byte past the end of the stream reads as 0xFF.
    /// </summary>
    class NetworkBinaryReader
    {
        #region Member fields

        private readonly Stream _stream;

        #endregion

        #region Constructors

        public NetworkBinaryReader(Stream stream)
        {
            _stream = stream;
        }

        #endregion

        #region Public Methods

        public byte ReadByte()
        {
            return (byte)_stream.ReadByte();
        }

        public ushort ReadUInt16()
        {
            return (ushort)(ReadByte() << 8 | ReadByte());
        }

        public IPAddress ReadIPv4()
        {
            return new IPAddress(ReadBytes(4));
        }

        public IPAddress ReadIPv6()
        {
            return new IPAddress(ReadBytes(16));
        }

        public string ReadText(int length, Encoding encoding)
        {
            return encoding.GetString(ReadBytes(length));
        }

        #endregion

        #region Private Methods

        private byte[] ReadBytes(int count)
        {
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                bytes[i] = ReadByte();
            }
            return bytes;
        }

        #endregion
    }
}
