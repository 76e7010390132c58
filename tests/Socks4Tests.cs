using System.Net.Sockets;
using Limilabs.Proxy.Socks4Proxy;
using Xunit;

namespace Limilabs.Proxy.Tests
{
    public class Socks4Tests
    {
        private static readonly byte[] Granted = { 0x00, 0x5A, 0x00, 0x50, 10, 0, 0, 1 };

        [Fact]
        public void Socks4SendsResolvedAddressAndUserId()
        {
            byte[] request = LoopbackPeer.Tunnel(Granted, port =>
                new Socks4ProxyClient(AddressFamily.InterNetwork, "127.0.0.1", port) { UserId = "bob" }.Connect("127.0.0.2", 8080));

            Assert.Equal(new byte[] { 4, 1, 0x1F, 0x90, 127, 0, 0, 2, (byte)'b', (byte)'o', (byte)'b', 0 }, request);
        }

        [Fact]
        public void Socks4aSendsNameForTheProxyToResolve()
        {
            byte[] request = LoopbackPeer.Tunnel(Granted, port =>
                new Socks4aProxyClient(AddressFamily.InterNetwork, "127.0.0.1", port).Connect("ab.c", 80));

            Assert.Equal(new byte[] { 4, 1, 0, 80, 0, 0, 0, 1, 0, (byte)'a', (byte)'b', (byte)'.', (byte)'c', 0 }, request);
        }

        [Theory]
        [InlineData(new byte[] { 0x00, 0x5B, 0, 0, 0, 0, 0, 0 }, "The connection request was rejected or failed")]
        [InlineData(new byte[0], "The proxy client received an unknown reply with the code value '255' from the proxy destination")]
        public void Socks4RefusalGivesProxyException(byte[] reply, string message)
        {
            Assert.Equal(message, LoopbackPeer.Refusal(reply, port =>
                new Socks4ProxyClient(AddressFamily.InterNetwork, "127.0.0.1", port).Connect("127.0.0.1", 80)));
        }

        [Fact]
        public void Socks4RefusesDestinationWithoutIPv4Address()
        {
            Assert.Equal("No IPv4 address was found for '::1'", LoopbackPeer.Refusal(new byte[0], port =>
                new Socks4ProxyClient(AddressFamily.InterNetwork, "127.0.0.1", port).Connect("::1", 80)));
        }
    }
}
