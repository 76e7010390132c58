using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Limilabs.Proxy.Exceptions;
using Xunit;

namespace Limilabs.Proxy.Tests
{
    /// <summary>
    /// A proxy on 127.0.0.1 for one connection: sends its scripted reply, then records what it
    /// receives until the client closes.
    /// </summary>
    static class LoopbackPeer
    {
        /// <summary>
        /// Connects through a peer replying with the script followed by "tail"; checks that the tail
        /// reaches the returned socket, and returns the bytes the peer received.
        /// </summary>
        public static byte[] Tunnel(byte[] reply, Func<int, Socket> connect)
        {
            Task<byte[]> received = Serve(reply.Concat(Encoding.ASCII.GetBytes("tail")).ToArray(), out int port);
            using (Socket socket = connect(port))
            {
                MemoryStream rest = new MemoryStream();
                new NetworkStream(socket).CopyTo(rest);
                Assert.Equal("tail", Encoding.ASCII.GetString(rest.ToArray()));
            }
            return received.Result;
        }

        /// <summary>
        /// Returns the message of the ProxyException thrown for the reply, after checking that the socket was closed.
        /// </summary>
        public static string Refusal(byte[] reply, Func<int, Socket> connect)
        {
            Task<byte[]> received = Serve(reply, out int port);
            string message = Assert.Throws<ProxyException>(() => connect(port)).Message;
            Assert.True(received.Wait(5000));
            return message;
        }

        private static Task<byte[]> Serve(byte[] script, out int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            return Task.Run(() =>
            {
                using (Socket socket = listener.AcceptSocket())
                {
                    listener.Stop();
                    NetworkStream stream = new NetworkStream(socket);
                    socket.Send(script);
                    socket.Shutdown(SocketShutdown.Send);
                    MemoryStream received = new MemoryStream();
                    stream.CopyTo(received);
                    return received.ToArray();
                }
            });
        }
    }
}
