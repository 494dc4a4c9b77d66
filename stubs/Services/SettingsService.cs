// Stand-in for the SAT-lists settings web service (ConsultaConfiguracionesWS). SOAP over HTTP on
// 127.0.0.1: VerificarURLCVS answers the address of the lists' zip on this machine,
// GetStructureVersionFileSatLocal69 / 69B answer the layouts read from data/LN69_Layout.xml and
// data/LN69B_Layout.xml; GET of that address serves a zip built from the CSV files in data/.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace StandIn.Services
{
    class SettingsService
    {
        const string ZipName = "ListasSAT.zip";
        readonly int port;
        readonly string dataDir;

        public SettingsService(int port, string dataDir) { this.port = port; this.dataDir = dataDir; }

        public void Start()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("settings web service listening on http://127.0.0.1:{0}/", port);
            new Thread(() => { while (true) { var ctx = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); } }) { IsBackground = true }.Start();
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.HttpMethod == "GET" && ctx.Request.Url.AbsolutePath.EndsWith("/" + ZipName))
                {
                    Write(ctx, "application/zip", BuildZip());
                    Console.WriteLine("settings: served {0}", ZipName);
                    return;
                }
                var request = new XmlDocument();
                request.Load(ctx.Request.InputStream);
                var ns = new XmlNamespaceManager(request.NameTable);
                ns.AddNamespace("soap", request.DocumentElement.NamespaceURI);
                XmlElement op = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
                string result;
                switch (op.LocalName)
                {
                    case "VerificarURLCVS": result = "http://127.0.0.1:" + port + "/listas/" + ZipName; break;
                    case "GetStructureVersionFileSatLocal69": result = File.ReadAllText(Path.Combine(dataDir, "LN69_Layout.xml")); break;
                    case "GetStructureVersionFileSatLocal69B": result = File.ReadAllText(Path.Combine(dataDir, "LN69B_Layout.xml")); break;
                    default: throw new Exception("Operación desconocida: " + op.LocalName);
                }
                Console.WriteLine("settings: {0}", op.LocalName);
                string body = string.Format("<{0}Response xmlns=\"{1}\"><{0}Result>{2}</{0}Result></{0}Response>", op.LocalName, op.NamespaceURI, SecurityElement.Escape(result));
                Write(ctx, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(Envelope(request.DocumentElement.NamespaceURI, body)));
            }
            catch (Exception ex)
            {
                Console.WriteLine("settings: error {0}", ex.Message);
                ctx.Response.StatusCode = 500;
                string fault = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>";
                Write(ctx, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(Envelope("http://schemas.xmlsoap.org/soap/envelope/", fault)));
            }
        }

        static string Envelope(string soapNs, string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soapNs + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
        }

        byte[] BuildZip()
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                    foreach (string csv in Directory.GetFiles(dataDir, "*.csv"))
                        zip.CreateEntryFromFile(csv, Path.GetFileName(csv));
                return ms.ToArray();
            }
        }

        static void Write(HttpListenerContext ctx, string type, byte[] data)
        {
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
