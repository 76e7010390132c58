using System.Net.Sockets;
using System.Text;
using Limilabs.Proxy.HttpProxy;
using Xunit;

namespace Limilabs.Proxy.Tests
{
    public class HttpTests
    {
        [Fact]
        public void HttpConnectOpensTunnel()
        {
            byte[] request = LoopbackPeer.Tunnel(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\nVia: x\r\n\r\n"),
                port => new HttpProxyClient(AddressFamily.InterNetwork, "127.0.0.1", port).Connect("ab.c", 25));

            Assert.Equal("CONNECT ab.c:25 HTTP/1.1\r\nHost: ab.c:25\r\n\r\n", Encoding.ASCII.GetString(request));
        }

        [Theory]
        [InlineData("HTTP/1.1 403 Forbidden\r\n\r\n", "HTTP/1.1 403 Forbidden")]
        [InlineData("", "No HTTP response received from proxy.")]
        [InlineData("SSH-2.0-x\r\n", "No HTTP response received from proxy. Server response: SSH-2.0-x.")]
        public void HttpRefusalGivesProxyException(string reply, string message)
        {
            Assert.Equal(message, LoopbackPeer.Refusal(Encoding.ASCII.GetBytes(reply),
                port => new HttpProxyClient(AddressFamily.InterNetwork, "127.0.0.1", port).Connect("ab.c", 25)));
        }
    }
}
