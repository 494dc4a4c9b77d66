// Stand-in for the mail server (SMTP): accepts every mail on 127.0.0.1 and writes each one, as
// received (.eml with its attachments), to the mail folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn.Services
{
    class SmtpSink
    {
        readonly int port;
        readonly string folder;

        public SmtpSink(int port, string folder) { this.port = port; this.folder = folder; }

        public void Start()
        {
            Directory.CreateDirectory(folder);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("smtp sink listening on 127.0.0.1:{0}, mail to {1}", port, folder);
            new Thread(() => { while (true) { var client = listener.AcceptTcpClient(); ThreadPool.QueueUserWorkItem(_ => Session(client)); } }) { IsBackground = true }.Start();
        }

        void Session(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost SMTP stand-in");
                string from = "", to = "", line;
                while ((line = reader.ReadLine()) != null)
                {
                    string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    // Unlike an SMTP server, this sink checks no command order, addresses or
                    // authentication, and answers 250 OK to every command it does not handle, HELO
                    // included, where a server answers unknown commands with an error.
                    if (cmd == "EHLO") { writer.WriteLine("250-localhost"); writer.WriteLine("250 8BITMIME"); }
                    else if (cmd == "MAIL") { from = line.Substring(10); to = ""; writer.WriteLine("250 OK"); }
                    else if (cmd == "RCPT") { to += line.Substring(8) + " "; writer.WriteLine("250 OK"); }
                    else if (cmd == "DATA")
                    {
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var mail = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            mail.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".eml");
                        File.WriteAllText(file, mail.ToString());
                        Console.WriteLine("smtp: mail from {0} to {1}-> {2}", from, to, file);
                        writer.WriteLine("250 OK");
                    }
                    else if (cmd == "QUIT") { writer.WriteLine("221 Bye"); break; }
                    else writer.WriteLine("250 OK");
                }
            }
        }
    }
}
