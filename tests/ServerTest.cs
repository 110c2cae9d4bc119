using System.Net;
using System.Net.Sockets;

public static class ServerTest
{
    /// <summary>A free port on this machine and the server url there.</summary>
    public static int FreePort(out string url)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        url = "http://127.0.0.1:" + port + "/";
        return port;
    }
}
