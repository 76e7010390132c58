namespace Limilabs.Proxy.Socks4Proxy.Constants
{
    enum Socks4Cmd : byte
    {
        CONNECT = 0x01
    }
}
