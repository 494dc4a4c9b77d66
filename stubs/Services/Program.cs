// Starts the three stand-ins for the outside servers: the SAT-lists settings web service,
// the SMTP sink and the update service's pipe server. Usage: mono Services.exe
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace StandIn.Services
{
    static class Program
    {
        static void Main()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            int settingsPort = int.Parse(ConfigurationManager.AppSettings["SettingsPort"]);
            int smtpPort = int.Parse(ConfigurationManager.AppSettings["SmtpPort"]);
            new SettingsService(settingsPort, Path.Combine(dir, ConfigurationManager.AppSettings["DataFolder"])).Start();
            new SmtpSink(smtpPort, Path.Combine(dir, ConfigurationManager.AppSettings["MailFolder"])).Start();
            new UpdatePipeServer("ConnectionServer").Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
