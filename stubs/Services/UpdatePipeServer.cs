// Stand-in for the update service's named-pipe server "ConnectionServer": prints every message
// the table verification sends ("[PROGRESS]n", "[ERROR]:message"), one per line.
using System;
using System.IO.Pipes;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace StandIn.Services
{
    class UpdatePipeServer
    {
        readonly string name;

        public UpdatePipeServer(string name) { this.name = name; }

        public void Start()
        {
            Console.WriteLine("update pipe server listening on pipe {0}", name);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (true)
            {
                using (var pipe = new NamedPipeServerStream(name, PipeDirection.InOut, 1))
                {
                    pipe.WaitForConnection();
                    var text = new StringBuilder();
                    var buffer = new byte[4096];
                    int n;
                    while ((n = pipe.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                        // Messages come without separators: each starts with "[PROGRESS]" or "[ERROR]:".
                        var parts = Regex.Split(text.ToString(), @"(?=\[PROGRESS\]|\[ERROR\]:)");
                        for (int i = 0; i < parts.Length - 1; i++)
                            if (parts[i].Length > 0) Console.WriteLine("pipe: {0}", parts[i]);
                        text.Clear().Append(parts[parts.Length - 1]);
                    }
                    if (text.Length > 0) Console.WriteLine("pipe: {0}", text);
                }
            }
        }
    }
}
