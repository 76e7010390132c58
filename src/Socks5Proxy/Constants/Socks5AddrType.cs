namespace Limilabs.Proxy.Socks5Proxy.Constants
{
    enum Socks5AddrType : byte
    {
        ADDRTYPE_IPV4 = 0x01,
        ADDRTYPE_DOMAIN_NAME = 0x03,
        ADDRTYPE_IPV6 = 0x04
    }
}
