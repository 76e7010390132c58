namespace Limilabs.Proxy.Socks4Proxy.Constants
{
    enum Socks4CmdReply : byte
    {
        REQUEST_GRANTED = 0x5A,
        REJECTED_OR_FAILED = 0x5B,
        REJECTED_CANNOT_CONNECT_TO_IDENTD = 0x5C,
        REJECTED_DIFFERENT_IDENTD = 0x5D
    }
}
