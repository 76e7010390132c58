using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Limilabs.Proxy.Socks5Proxy
{
    /// <summary>
    /// RFC 1929 username/password sub-negotiation request.
    /// </summary>
    class UsernamePasswordRequest
    {
        #region Member fields

        private readonly string _userName;
        private readonly string _password;

        #endregion

        #region Constructors

        public UsernamePasswordRequest(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        #endregion

        #region Public Methods

        public void Write(Stream stream)
        {
            List<byte> request = new List<byte> { 0x01 }; // Version, should be always 0x01
            foreach (string text in new[] { _userName, _password })
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                request.Add((byte)bytes.Length);
                request.AddRange(bytes);
            }
            stream.Write(request.ToArray(), 0, request.Count);
        }

        #endregion
    }
}
