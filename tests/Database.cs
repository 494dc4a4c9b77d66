using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace Enterprise.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free local port with an empty data folder, and points the
    /// connection settings of CONFIG at a database of its own (Use gives a fresh one).
    /// </summary>
    public sealed class Database : IDisposable
    {
        public static int Port;
        private readonly Process server;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "enterprise-tests-" + Guid.NewGuid().ToString("N"));

        public Database()
        {
            Directory.CreateDirectory(folder);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {Port} \"{folder}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            while (!(server.StandardOutput.ReadLine() ?? throw new Exception("SqlServer.exe ended")).Contains("listening")) { }
            Use("EBOOK");
        }

        public static string ConnectionString(string database) =>
            $"Data Source=127.0.0.1,{Port};Initial Catalog={database};User ID=sa;Password=sa";

        /// <summary>Points the system, Estuder and Pass connections at databases named after prefix.</summary>
        public static void Use(string prefix)
        {
            CONFIG.SystemConnectionString = CONFIG.CONN_STRING_BOOK = ConnectionString(prefix);
            CONFIG.EstuderConnectionString = CONFIG.CONN_STRING_SIST = ConnectionString(prefix + "_ESTUDER");
            CONFIG.PassConnectionString = CONFIG.CONN_STRING_PASS = ConnectionString(prefix + "_PASS");
        }

        public void Dispose()
        {
            try { server.Kill(); } catch { }
            try { Directory.Delete(folder, true); } catch { }
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<Database> { }
}
