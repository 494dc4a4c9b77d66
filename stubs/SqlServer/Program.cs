// Stand-in for Microsoft SQL Server: starts the TDS listener on 127.0.0.1 (port and data folder from the
// command line or from app.config) and serves every connection on its own thread.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIn.SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"] ?? "14330");
            string dataDir = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["DataDir"] ?? "data";
            if (!Path.IsPathRooted(dataDir))
                dataDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataDir);
            Directory.CreateDirectory(dataDir);

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsConnection(client, dataDir).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
