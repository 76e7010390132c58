namespace Limilabs.Proxy.Socks5Proxy.Constants
{
    enum Socks5AuthMethod : byte
    {
        NoAuthenticationRequired = 0x00,
        UsernamePassword = 0x02,
        NoAcceptableMethods = 0xFF
    }
}
