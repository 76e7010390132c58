using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Limilabs.Proxy;
using Limilabs.Proxy.Exceptions;
using Limilabs.Proxy.HttpProxy;
using Limilabs.Proxy.Socks4Proxy;
using Limilabs.Proxy.Socks5Proxy;

// TYPE PROXYHOST PROXYPORT DESTHOST DESTPORT [USER [PASSWORD]]: sends standard input to the
// destination through the proxy and prints what comes back.
string user = args.Length > 5 ? args[5] : "";
string password = args.Length > 6 ? args[6] : "";
AddressFamily family = AddressFamily.InterNetwork;
int proxyPort = int.Parse(args[2]);
ProxyClient client;
switch (args[0])
{
    case "socks4":
        client = new Socks4ProxyClient(family, args[1], proxyPort) { UserId = user };
        break;
    case "socks4a":
        client = new Socks4aProxyClient(family, args[1], proxyPort) { UserId = user };
        break;
    case "socks5":
        client = new Socks5ProxyClient(family, args[1], proxyPort) { UserName = user, Password = password };
        break;
    case "http":
        client = new HttpProxyClient(family, args[1], proxyPort);
        break;
    default:
        Console.Error.WriteLine("TYPE is socks4, socks4a, socks5 or http");
        return 2;
}

try
{
    using (Socket socket = client.Connect(args[3], int.Parse(args[4])))
    using (NetworkStream stream = new NetworkStream(socket))
    {
        _ = Task.Run(() => Console.OpenStandardInput().CopyTo(stream));
        stream.CopyTo(Console.OpenStandardOutput());
    }
    return 0;
}
catch (ProxyException e)
{
    Console.WriteLine(e.Message);
    return 1;
}
