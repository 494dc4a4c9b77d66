/*
 * Prepares iPaper test databases and checks the installer, the import log rules, the CHKAUTO
 * command line and the main menu. iPaperDb switches the connections to a database set by prefix,
 * sets the current user and runs the table installer once per prefix per run; the other tests read
 * through its query helpers. The CHKAUTO tests copy iPaper.exe into a temporary folder with its
 * own Projects.sys, start it under mono, and listen on a Unix socket at the path where Mono's
 * named pipe is opened, so the messages the program sends can be asserted. The installer tests use
 * prefixes of their own with installation turned off, so they start from empty databases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace Enterprise.Tests
{
    /// <summary>iPaper's databases for the tests: Use points CONFIG at fresh ones and runs IPAA on them once.</summary>
    static class iPaperDb
    {
        /// <summary>
        /// Prefixes already installed in this test run; HashSet.Add returns false for a repeat,
        /// which skips the installer.
        /// </summary>
        static readonly HashSet<string> Instaladas = new HashSet<string>();

        /// <summary>
        /// With instalar false the prefix is not recorded, so a later Use of the same prefix with
        /// the default would still install.
        /// </summary>
        public static void Use(string prefix, bool instalar = true)
        {
            Database.Use(prefix);
            // The user is set on every call, because the screens and logs write its login "u".
            gUsuario = new CLS_UsuarioInfo { Login = "u", Iniciales = "u" };
            if (instalar && Instaladas.Add(prefix))
                new ChkiPaper().ExecuteAssemblyBookStructure();
        }

        /// <summary>
        /// Runs on the system connection unless another connection string is given, e.g. a database
        /// of a CHKAUTO project.
        /// </summary>
        public static object Scalar(string sql, string connection = null) => SqlHelper.ExecuteScalar(sql, connection ?? CONFIG.SystemConnectionString);

        public static DataTable Table(string sql) => SqlHelper.ExecuteDatatable(sql, CONFIG.SystemConnectionString);

        /// <summary>
        /// OBJECT_ID returns NULL for a missing object; a null from ExecuteScalar is folded into
        /// DBNull, so either form means the object is absent.
        /// </summary>
        public static bool Exists(string tabla, string connection = null) => !Convert.IsDBNull(Scalar("SELECT OBJECT_ID('" + tabla + "')", connection) ?? DBNull.Value);
    }

    [Collection("db")]
    public class iPaperTests
    {
        #region IPAA: table verification

        [Fact]
        public void IpaaCreatesEverythingThenUpdatesInPlace()
        {
            iPaperDb.Use("IPAA", false);
            var chk = new ChkiPaper();
            var progreso = new List<int>();
            // Every progress percentage reported during the run is collected, so the last value
            // can be checked.
            chk.ProgressPercent += progreso.Add;

            // The installer's return value is expected to be 11 on both runs.
            Assert.Equal(11, chk.ExecuteAssemblyBookStructure());
            Assert.Equal(100, progreso.Last());
            foreach (string libro in new[] { "MaestraSAP", "Config_Paper", "MaestraB2B", "PContacto", "PProveedor", "OutBoxIPaper", "BitacoraPaper",
                "BitacoraPaperDET", "Errores_Paper", "ExcluirComplementosPaper", "BitacoraUpdateAndExcludePaper", "ExcluirProveedoresAndErrores", "gMaestraSAT" })
                Assert.True(iPaperDb.Exists(libro), libro);
            Assert.Equal(4, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM dbCONF_REPORTES")));
            Assert.True(Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM DBSUBSETS")) >= 5);
            Assert.Equal(6, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM DBEMAILTEMPLATES WHERE NAME LIKE 'Plantilla %'")));
            Assert.Equal(3, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM sys.objects WHERE name IN ('SP_Audi_ReportesPaper', 'SP_Aud_PaperComparativo02', 'UTILfn_Split')")));
            string menus = string.Join(" ", SqlHelper.ExecuteDatatable("SELECT PARAMETROS FROM DBNIVMEN00 WHERE PROGRAMCODE00 = 'iPaper'", CONFIG.EstuderConnectionString)
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            // Each option from IPAA to IPAS, nineteen letters, must appear in the menu parameters
            // after the user and password placeholders.
            foreach (char c in "ABCDEFGHIJKLMNOPQRS")
                Assert.Contains("&USR &PASS IPA" + c, menus);
            Assert.Equal(1, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM DBRIBBONCONFIGURATION WHERE TIPO = 'PAGE' AND Description = 'iPaper'", CONFIG.EstuderConnectionString)));

            // Second run: ALTER path, nothing doubled, a user's template kept.
            iPaperDb.Scalar("UPDATE DBEMAILTEMPLATES SET SUBJECT = 'Editada' WHERE NAME = 'Plantilla 1'");
            // The menu option count is taken before the second run, to show that rerunning adds no
            // duplicate options.
            int opciones = Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM DBNIVMEN00", CONFIG.EstuderConnectionString));
            Assert.Equal(11, new ChkiPaper().ExecuteAssemblyBookStructure());
            // Same count after the rerun.
            Assert.Equal(opciones, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM DBNIVMEN00", CONFIG.EstuderConnectionString)));
            Assert.Equal(4, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM dbCONF_REPORTES")));
            // An edited template keeps its subject, so existing templates are not overwritten.
            Assert.Equal("Editada", iPaperDb.Scalar("SELECT SUBJECT FROM DBEMAILTEMPLATES WHERE NAME = 'Plantilla 1'"));
        }

        [Fact]
        public void IpaaFailureRollsEverythingBack()
        {
            iPaperDb.Use("IPAAFALLA", false);
            // A table under the name of the view that IPAA creates makes its CREATE VIEW fail half way.
            iPaperDb.Scalar("CREATE TABLE vw_FACTURAS_CANCELADAS_PROVEEDORES (Id INT)");
            // The failure surfaces as a plain Exception whose message starts with the installer's
            // method name.
            var error = Assert.Throws<Exception>(() => new ChkiPaper().ExecuteAssemblyBookStructure());
            Assert.StartsWith("ExecuteAssemblyBookStructure:", error.Message);
            // Both the system database and the Estuder database are left without the new objects,
            // so the rollback covers both connections.
            Assert.False(iPaperDb.Exists("MaestraSAP"));
            Assert.False(iPaperDb.Exists("DBNIVMEN00", CONFIG.EstuderConnectionString));
            // The installer's connection list is cleared to null even after a failure.
            Assert.Null(SqlHelper.CHKConnections);
        }

        #endregion

        #region Bitácora (CLS_BitacoraPaper_DAL rules the imports and IPAL rest on)

        [Fact]
        public void BitacoraInsertUpdateSoftDeleteAndFileAlreadyProcessed()
        {
            iPaperDb.Use("IPSCR");
            var bal = new CLS_BitacoraPaper_BAL();
            var info = new CLS_BitacoraPaper_Info { FileName = "bit.txt", FechaImportacion = DateTime.Now, UsuarioPaper = "u", Procesado = true, ErrorImportacion = "",
                Detalles = new List<CLS_BitacoraPaperDet_Info> { new CLS_BitacoraPaperDet_Info { Linea = 1, Origen = "SAP", Importado = true, ErrorPaper = "" } } };
            // Save returns the new key, kept on the info so the next Save updates the same header.
            info.Id = bal.Save(info);
            Assert.True(info.Id > 0);
            // ValidarArchivo is non-zero for a file name already logged and 0 for an unknown one;
            // the imports refuse a repeated file this way.
            Assert.NotEqual(0, bal.ValidarArchivo("bit.txt"));
            Assert.Equal(0, bal.ValidarArchivo("otro.txt"));

            info.ErrorImportacion = "1 líneas con error";
            info.Detalles.Add(new CLS_BitacoraPaperDet_Info { Linea = 2, Origen = "SAP", Importado = false, ErrorPaper = "mala" });
            // Saving again with the same Id updates the header and stores the added detail, giving
            // two details.
            bal.Save(info);
            var leida = bal.GetEntityObject(info.Id);
            Assert.Equal("1 líneas con error", leida.ErrorImportacion);
            Assert.Equal(new[] { "SAP", "SAP" }, leida.Detalles.Select(d => d.Origen).ToArray());
            Assert.Equal(2, bal.CargarDetallesBitacora(info.Id).Rows.Count);
            // The details for the file are read by name; sorting puts the empty error before
            // "mala".
            Assert.Equal(new object[] { "", "mala" }, bal.CargarBitacora("bit.txt").Rows.Cast<DataRow>().Select(r => r["Error"]).OrderBy(x => x).ToArray());

            Assert.Equal(1, bal.Delete(info.Id));
            // A deleted entry can no longer be read by its key.
            Assert.Null(bal.GetEntityObject(info.Id));
            // Delete keeps the row but negates its key, e.g. 7 becomes -7, which the NUM_DOC > 0
            // filters elsewhere rely on.
            Assert.Equal(-info.Id, Convert.ToInt32(iPaperDb.Scalar("SELECT NUM_DOC FROM BitacoraPaper WHERE FileName = 'bit.txt'")));
        }

        #endregion

        #region CHKAUTO and [ProjectId=N], run as the update service starts them

        /// <summary>
        /// Runs iPaper.exe CHKAUTO from a folder of its own (its Projects.sys: project 1 on database db1, project 2 on db2,
        /// both on ebookPort for the eBook) while this test listens on the update service's pipe; returns what it got.
        /// A run that must not start CHKAUTO (termina false) is stopped after checking that nothing came on the pipe.
        /// </summary>
        static string ChkAuto(string db1, string db2, int ebookPort, params string[] parametros) => ChkAuto(true, db1, db2, ebookPort, parametros);

        /// <summary>
        /// The exe and its config are copied into a folder of their own, so the Projects.sys
        /// written there is the one that is read.
        /// </summary>
        static string ChkAuto(bool termina, string db1, string db2, int ebookPort, params string[] parametros)
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "ipaper-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "iPaper.exe"), Path.Combine(carpeta, "iPaper.exe"));
            File.Copy(Path.Combine(bin, "iPaper.exe.config"), Path.Combine(carpeta, "iPaper.exe.config"));
            // Builds one project entry: its eBook on the given port, while its Estuder and
            // password databases sit on the test server under the database name with _ESTUDER and
            // _PASS suffixes.
            Func<int, string, int, string> proyecto = (id, db, port) =>
                $"<CLS_ProjectInfo><Id>{id}</Id><IdSerial>0</IdSerial><ConfigurationName>P{id}</ConfigurationName>" +
                $"<EbookServer>127.0.0.1,{port}</EbookServer><EbookDatabase>{db}</EbookDatabase><EbookUser>sa</EbookUser><EbookPassword>sa</EbookPassword>" +
                $"<EstuderServer>127.0.0.1,{Database.Port}</EstuderServer><EstuderDatabase>{db}_ESTUDER</EstuderDatabase><EstuderUser>sa</EstuderUser><EstuderPassword>sa</EstuderPassword>" +
                $"<PasswordServer>127.0.0.1,{Database.Port}</PasswordServer><PasswordDatabase>{db}_PASS</PasswordDatabase><PasswordUser>sa</PasswordUser><PasswordPassword>sa</PasswordPassword></CLS_ProjectInfo>";
            File.WriteAllText(Path.Combine(carpeta, "Projects.sys"), "<?xml version=\"1.0\"?><ArrayOfCLS_ProjectInfo>" + proyecto(1, db1, ebookPort) + proyecto(2, db2, Database.Port) + "</ArrayOfCLS_ProjectInfo>");

            // Mono keeps a named pipe as a Unix socket TMPDIR/CoreFxPipe_NAME: the pipe server listens there.
            Type punto = Assembly.Load("Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756").GetType("Mono.Unix.UnixEndPoint");
            // The socket is bound before the process starts, so the program finds the listener
            // when it opens the pipe.
            using (var servidor = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.IP))
            {
                servidor.Bind((System.Net.EndPoint)Activator.CreateInstance(punto, Path.Combine(carpeta, "CoreFxPipe_" + iPaper.Classes.CLS_MenuOptions.PipeName)));
                servidor.Listen(1);
                var conectado = new ManualResetEventSlim();
                // Accepts a single connection, signals it, and reads as ASCII until the program
                // closes its end.
                var lectura = Task.Run(() =>
                {
                    using (var cliente = servidor.Accept())
                    using (var stream = new NetworkStream(cliente))
                    using (var reader = new StreamReader(stream, Encoding.ASCII))
                    {
                        conectado.Set();
                        return reader.ReadToEnd();
                    }
                });
                // Starts iPaper.exe under mono with login, password, CHKAUTO and any extra
                // parameters, inside the copied folder.
                var inicio = new ProcessStartInfo("mono", "iPaper.exe u p CHKAUTO " + string.Join(" ", parametros)) { WorkingDirectory = carpeta, UseShellExecute = false };
                // MONO_PATH points at the test binaries so the copied exe can load its assemblies;
                // TMPDIR makes its pipe path fall inside the folder where the socket listens.
                inicio.EnvironmentVariables["MONO_PATH"] = bin;
                inicio.EnvironmentVariables["TMPDIR"] = carpeta;
                inicio.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (var proceso = Process.Start(inicio))
                {
                    if (!termina)
                    {
                        // Waits up to 20 seconds and fails if the program connected, then kills it
                        // if it is still running.
                        Assert.False(conectado.Wait(20000), "CHKAUTO ran");
                        if (!proceso.HasExited) proceso.Kill();
                        return null;
                    }
                    // A run has up to 180 seconds and must exit with code 0, even when it reports
                    // an error over the pipe.
                    Assert.True(proceso.WaitForExit(180000), "CHKAUTO did not end");
                    Assert.Equal(0, proceso.ExitCode);
                }
                // The reader then has 10 seconds to return everything received.
                Assert.True(lectura.Wait(10000));
                return lectura.Result;
            }
        }

        [Fact]
        public void ChkAutoSendsProgressOverThePipe()
        {
            // Project 1, the default, uses CHK1 on the test server for its eBook.
            string mensajes = ChkAuto("CHK1", "CHK2", Database.Port);
            Assert.StartsWith("[PROGRESS]0", mensajes);
            Assert.EndsWith("[PROGRESS]100", mensajes);
            Assert.DoesNotContain("[ERROR]", mensajes);
            // The tables are installed in project 1's database.
            Assert.True(iPaperDb.Exists("MaestraSAP", Database.ConnectionString("CHK1")));
        }

        [Fact]
        public void ChkAutoSendsTheErrorWhenTheDatabaseFails()
        {
            // Project 1's eBook on a port where nothing listens.
            var libre = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((System.Net.IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // The database error is reported on the pipe, prefixed with [ERROR]: and the
            // installer's name.
            Assert.StartsWith("[ERROR]:ExecuteAssemblyBookStructure:", ChkAuto("CHKERR", "CHKERR2", puerto));
        }

        [Fact]
        public void ProjectIdSwitchesTheConnectionsAndAnUnknownOneLeavesThem()
        {
            // With [ProjectId=2], the tables go into project 2's database and not project 1's.
            ChkAuto("PRJ1", "PRJ2", Database.Port, "[ProjectId=2]");
            Assert.True(iPaperDb.Exists("MaestraSAP", Database.ConnectionString("PRJ2")));
            Assert.False(iPaperDb.Exists("MaestraSAP", Database.ConnectionString("PRJ1")));

            // Not in Projects.sys, and the licence service refuses: project 1 stays.
            ChkAuto("PRJ3", "PRJ4", Database.Port, "[ProjectId=9]");
            Assert.True(iPaperDb.Exists("MaestraSAP", Database.ConnectionString("PRJ3")));
            Assert.False(iPaperDb.Exists("MaestraSAP", Database.ConnectionString("PRJ4")));

            // An entry with no number stops with a message: CHKAUTO doesn't run on project 1.
            ChkAuto(false, "PRJ5", "PRJ6", Database.Port, "[ProjectId=]");
            Assert.False(iPaperDb.Exists("MaestraSAP", Database.ConnectionString("PRJ5")));
        }

        #endregion

        #region Main menu and IPAA's parameters

        [Fact]
        public void MainMenuShowsItsPagesAndRunsAnOptionOnceAtATime()
        {
            iPaperDb.Use("IPSCR");
            using (var menu = new iPaper.Forms.SpecialDevelopmentsForm())
            {
                menu.Show();
                // The ribbon is a private field of the base form, so it is read through the base
                // type.
                var ribbon = (DevExpress.XtraBars.Ribbon.RibbonControl)typeof(LORVAVEX.MINETRA.WinForms.MinetraMainMenuRibbonMDIForm)
                    .GetField("RibbonControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
                Assert.Equal(new[] { "A. General", "B. Reportes", "C. Configuración", "D. Procesos" }, ribbon.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>().Select(p => p.Text).ToArray());

                // While bEnableEvents is false, ExecuteOption drops the request.
                var habilitado = typeof(LORVAVEX.MINETRA.WinForms.MinetraMainMenuRibbonMDIForm).GetField("bEnableEvents", BindingFlags.NonPublic | BindingFlags.Instance);
                var ejecutar = typeof(iPaper.Forms.SpecialDevelopmentsForm).GetMethod("ExecuteOption", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
                // A click while an option is still running is dropped.
                habilitado.SetValue(menu, false);
                ejecutar.Invoke(menu, new object[] { "IPAK" });
                Assert.Empty(menu.MdiChildren);
                habilitado.SetValue(menu, true);
                ejecutar.Invoke(menu, new object[] { "IPAK" });
                // With events enabled, IPAK opens xIPC100022 as the only MDI child.
                Assert.IsType<LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms.xIPC100022>(Assert.Single(menu.MdiChildren));
                // The flag is true again once the option has run, so a later click is not dropped.
                Assert.True((bool)habilitado.GetValue(menu));
            }
        }

        [Fact]
        public void IpaaWithAnotherParameterDoesNothing()
        {
            iPaperDb.Use("IPAAPARAM", false);
            // The verification only runs for its own parameter; "OTRO" leaves the empty database
            // without tables.
            new iPaper.Classes.CLS_MenuOptions("IPAA").PerformBookVerification(new List<string> { "OTRO" });
            Assert.False(iPaperDb.Exists("MaestraSAP"));
        }

        #endregion
    }
}
