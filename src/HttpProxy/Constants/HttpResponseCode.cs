namespace Limilabs.Proxy.HttpProxy.Constants
{
    enum HttpResponseCode
    {
        OK = 200
    }
}
