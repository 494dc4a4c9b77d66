/*
 * Drives BlackListsNET's installer, downloads, imports, verifications and mail through its
 * business classes and forms, then checks the effect with SQL. Scalar, Count and Exec default to
 * the system database, and menu and ribbon tables are read through the Estuder connection. Most
 * tests call Instalado first, which selects database "BL", installs once per process and sets the
 * global user. They then delete and reinsert rows in shared tables such as eSupplier, eClient and
 * LN69B, which is why the class sits in the xUnit "db" collection and its tests do not run in
 * parallel. The BLAA tests select their own databases instead. Reflection helpers reach forms'
 * private fields and the configuration, and local SMTP and settings services are started on free
 * loopback ports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BlackListsNET.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Eventos;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.eBook;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace Enterprise.Tests
{
    /// <summary>BlackListsNET's jobs (installation, downloads, imports, verification) through the classes as the program joins them.</summary>
    [Collection("db")]
    public class BlackListsNETTests
    {
        /// <summary>
        /// Static, so it is shared by every test in the process and never reset: after the first
        /// Instalado, the "BL" database keeps the installed structure for all later tests.
        /// </summary>
        static bool instalado;
        /// <summary>
        /// A null db falls back to the system connection string. The raw object is returned so
        /// callers can compare it with DBNull.Value.
        /// </summary>
        static object Scalar(string sql, string db = null) => SqlHelper.ExecuteScalar(sql, db ?? CONFIG.SystemConnectionString);
        /// <summary>
        /// Used for any single-integer query, not only COUNT(*): the tests also read FOL_ACT folios
        /// and dashboard IDs through it.
        /// </summary>
        static int Count(string sql, string db = null) => Convert.ToInt32(Scalar(sql, db));
        /// <summary>
        /// Takes a whole batch of statements separated by semicolons, and always runs it on the
        /// system database.
        /// </summary>
        static void Exec(string sql) => SqlHelper.ExecuteNonQuery(sql, CONFIG.SystemConnectionString);

        /// <summary>Databases "BL*" where BLAA has run once (the books the other jobs need).</summary>
        static void Instalado()
        {
            // Switches back to "BL" on every call, because the BLAA tests select databases of
            // their own.
            Database.Use("BL");
            gUsuario = new CLS_UsuarioInfo { Login = "u", Iniciales = "u" };
            // Later calls skip the install. The BLAA test shows that a repeated run leaves the
            // table counts unchanged, so skipping it loses no state.
            if (!instalado) new CHKBlackListsNET().ExecuteAssemblyBookStructure();
            instalado = true;
        }

        /// <summary>
        /// Fingerprint of the install: comma-joined row counts of six system tables, then of the
        /// two Estuder menu tables. Equal fingerprints show that a rerun added and lost no rows,
        /// though changed values would not show.
        /// </summary>
        static string Estado() => string.Join(",", new[] { "dbCONF_BLOQ", "DBAPPEXTASSEMBLYBOOK", "dbCONF_REPORTES", "DBDASHBOARDS", "DBEMAILTEMPLATES", "__objects" }
            .Select(t => Count("SELECT COUNT(*) FROM " + t)).Concat(new[] { "DBNIVMEN00", "DBRIBBONCONFIGURATION" }
            .Select(t => Count("SELECT COUNT(*) FROM " + t, CONFIG.EstuderConnectionString))));

        /// <summary>
        /// Installs into an empty database, checks what was created, then reruns twice (plainly,
        /// and after a caption rename) and expects the same fingerprint each time.
        /// </summary>
        [Fact]
        public void BLAA_CreatesEverythingAndASecondRunUpdatesInPlace()
        {
            // A database of its own, so the counts come from the install alone and not from rows
            // other tests add to "BL".
            Database.Use("BLAA");
            gUsuario = new CLS_UsuarioInfo { Login = "u", Iniciales = "u" };
            new CHKBlackListsNET().ExecuteAssemblyBookStructure();
            string primero = Estado();

            // The install registers exactly 25 assembly-book rows under BlackListsNET and one
            // block for LN69BBis.
            Assert.Equal(25, Count("SELECT COUNT(*) FROM DBAPPEXTASSEMBLYBOOK WHERE ASSEMBLYNAME = 'BlackListsNET'"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM dbCONF_BLOQ WHERE DES_BLOQ = 'LN69BBis'"));
            // Each menu code must occur somewhere in a menu entry's PARAMETROS; the surrounding %
            // wildcards let "BLAQ 1 1" match inside longer parameter text. The code is passed as
            // the assertion message so a failure names it.
            foreach (string codigo in new[] { "BLAA", "BLAB", "BLAE", "BLAQ 1 1", "BLAR 1 0", "BLAW" })
                Assert.True(Count("SELECT COUNT(*) FROM DBNIVMEN00 WHERE PARAMETROS LIKE '%" + codigo + "%'", CONFIG.EstuderConnectionString) > 0, codigo);
            Assert.True(Count("SELECT COUNT(*) FROM DBRIBBONCONFIGURATION", CONFIG.EstuderConnectionString) > 0);
            // Each stored procedure and function must exist exactly once in sysobjects.
            foreach (string objeto in new[] { "usp_BL_VerificacionA69B", "usp_BL_ResumenA69", "SP_GetInvoicesSummary", "fn_GetNewDateLN" })
                Assert.Equal(1, Count("SELECT COUNT(*) FROM sysobjects WHERE name = '" + objeto + "'"));
            Assert.True(Count("SELECT COUNT(*) FROM DBEMAILTEMPLATES") > 0);
            // Both dashboard menu options point at a dashboard that exists.
            int clientes = Count("SELECT ID FROM DBDASHBOARDS WHERE NAME = 'DashBoardLN69_69B_Client'");
            // Count here fetches the dashboard's ID; exactly one DASHBOARD menu option must
            // reference that ID.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM DBNIVMEN00 WHERE TIPOOPCION = 'DASHBOARD' AND OPTIONID = " + clientes, CONFIG.EstuderConnectionString));

            // A second run over the installed database.
            new CHKBlackListsNET().ExecuteAssemblyBookStructure();
            // Same counts as after the first run, so the rerun updated rows instead of inserting
            // duplicates.
            Assert.Equal(primero, Estado());

            // An upgrade finds an entry under its old, unaccented caption: it is renamed, not created again.
            SqlHelper.ExecuteNonQuery("UPDATE DBNIVMEN00 SET OPCION00 = 'Verificacion RFC Local' WHERE OPCION00 = 'Verificación RFC Local'", CONFIG.EstuderConnectionString);
            // Reruns after the menu caption has been put back to its unaccented form.
            new CHKBlackListsNET().ExecuteAssemblyBookStructure();
            // Unchanged counts mean the old entry was matched by its old caption rather than left
            // beside a new one.
            Assert.Equal(primero, Estado());
        }

        /// <summary>
        /// Makes the install fail partway and checks that the objects it had created are gone and
        /// no connections are left.
        /// </summary>
        [Fact]
        public void BLAA_AFailingStepRollsEverythingBack()
        {
            // A separate database, so the failure cannot damage the "BL" install other tests use.
            Database.Use("BLRB");
            gUsuario = new CLS_UsuarioInfo { Login = "u", Iniciales = "u" };
            // A one-column DBNIVMEN00 is created in the Estuder database where the install expects
            // the menu table, so a later step throws.
            SqlHelper.ExecuteNonQuery("CREATE TABLE DBNIVMEN00 (X int)", CONFIG.EstuderConnectionString);
            Assert.ThrowsAny<Exception>(() => new CHKBlackListsNET().ExecuteAssemblyBookStructure());
            // OBJECT_ID returns NULL (DBNull here), so the block table created earlier in the same
            // run was rolled back.
            Assert.Equal(DBNull.Value, Scalar("SELECT OBJECT_ID('dbCONF_BLOQ')"));
            // After the failure, SqlHelper holds no CHKConnections.
            Assert.Null(SqlHelper.CHKConnections);
        }

        /// <summary>
        /// Creates the QR book, then checks that insert, exists, update and delete follow its folio
        /// counter.
        /// </summary>
        [Fact]
        public void QRCodeStore_InsertsWithTheBookFolioUpdatesAndDeletes()
        {
            Instalado();
            // Template for the book: three numeric key fields plus the QRCode field, of type
            // ARCHIVO.
            var plantilla = new CLS_Template();
            foreach (string campo in new[] { "ComprobanteBookId", "ComprobanteId", "Direction" })
                plantilla.Fields.Add(new CLS_Template_Fields { FieldName = campo, Description = campo, FieldType = "NUMERO" });
            plantilla.Fields.Add(new CLS_Template_Fields { FieldName = "QRCode", Description = "QRCode", FieldType = "ARCHIVO" });
            bool recarga = false;
            // Creates or verifies the eFact_QRCode book table from the template. recarga is passed
            // by ref as the method requires; its value is not checked.
            new CLS_Book().VerifyBookStruct(new CLS_BookInfo { Name = CLS_QRCodeDAL.BookName, Description = "QR" }, plantilla, ref recarga);
            var qr = new CLS_QRCodeDAL();
            var info = new CLS_QRCodeInfo { ComprobanteBookId = 2, ComprobanteId = 7, Direction = eCFDDirection.Emitido, QRCode = new byte[] { 1, 2, 3 } };
            // The folio the next insert should take, read before inserting.
            int folio = Count("SELECT FOL_ACT FROM dbCONF_BLOQ WHERE DES_BLOQ = 'eFact_QRCode'");

            Assert.False(qr.QRCodeExists(7, 2, eCFDDirection.Emitido));
            // Insert returns the folio it used: the value FOL_ACT held beforehand.
            Assert.Equal(folio, qr.Insert(info));
            // The counter has advanced by exactly one.
            Assert.Equal(folio + 1, Count("SELECT FOL_ACT FROM dbCONF_BLOQ WHERE DES_BLOQ = 'eFact_QRCode'"));
            Assert.True(qr.QRCodeExists(7, 2, eCFDDirection.Emitido));
            // Existence also depends on direction: the same comprobante and book as Recibido is
            // not found.
            Assert.False(qr.QRCodeExists(7, 2, eCFDDirection.Recibido));
            info.QRCode = new byte[] { 9 };
            // Update keeps the record's folio and returns it.
            Assert.Equal(folio, qr.Update(info));
            Assert.Equal(new byte[] { 9 }, (byte[])Scalar("SELECT QRCode FROM eFact_QRCode WHERE ComprobanteId = 7"));
            // An update stamps FHA_CAMBIO.
            Assert.NotEqual(DBNull.Value, Scalar("SELECT FHA_CAMBIO FROM eFact_QRCode WHERE ComprobanteId = 7"));
            // DeleteQRCode takes (book, comprobante), the reverse of QRCodeExists' first two
            // arguments. It returns the one row removed.
            Assert.Equal(1, qr.DeleteQRCode(2, 7));
            Assert.False(qr.QRCodeExists(7, 2, eCFDDirection.Emitido));

            // Deleting a record that is not the latest keeps the folio of the latest from being given again.
            Func<int, int> inserta = id => qr.Insert(new CLS_QRCodeInfo { ComprobanteBookId = 2, ComprobanteId = id, Direction = eCFDDirection.Emitido, QRCode = new byte[] { 1 } });
            // Worked example: if ids 8 and 9 get folios 5 and 6, deleting 8 and inserting 10 must
            // give 7, neither 6 again nor the gap at 5.
            inserta(8);
            int ultimo = inserta(9);
            qr.DeleteQRCode(2, 8);
            Assert.Equal(ultimo + 1, inserta(10));
        }

        [Fact]
        public void EventQueries_SummariesAndInvoicesOfSuppliersAndClients()
        {
            Instalado();
            // Suppliers 1 and 3 share an RFC. Two invoices are issued by AAA010101AAA on different
            // dates, and one is received by client DDD040404DDD.
            Exec("DELETE FROM eSupplier; DELETE FROM eClient; DELETE FROM gComprobanteSATENC;" +
                 "INSERT INTO eSupplier (NUM_DOC, RFC, Nombre) VALUES (1, 'AAA010101AAA', 'UNO'), (2, 'ZZZ990909ZZZ', 'LIMPIO'), (3, 'AAA010101AAA', 'UNO BIS');" +
                 "INSERT INTO eClient (NUM_DOC, RFC, Nombre) VALUES (1, 'DDD040404DDD', 'CUATRO');" +
                 "INSERT INTO gComprobanteSATENC (NUM_DOC, UUID, Fecha, Total, RFCEmisor, RFCReceptor) VALUES " +
                 "(1, 'U1', '2024-01-10', 100, 'AAA010101AAA', 'XXX'), (2, 'U2', '2024-02-05', 50, 'AAA010101AAA', 'XXX'), (3, 'U3', '2024-01-10', 70, 'XXX', 'DDD040404DDD')");
            var eventos = new CLS_Eventos_BAL();

            // 2, not 3: the supplier RFC that appears twice is counted once.
            Assert.Equal(2, eventos.GetTotalSuppliersOrClientsRFCS(OriginType.Proveedores));
            Assert.Equal(1, eventos.GetTotalSuppliersOrClientsRFCS(OriginType.Clientes));
            // One summary row for each of the two requested dates.
            Assert.Equal(2, eventos.GetInvoicesSummary(OriginType.Proveedores, "AAA010101AAA", new List<string> { "2024-01-10", "2024-02-05" }).Rows.Count);
            DataTable general = eventos.GetGeneralSummary(OriginType.Proveedores, new List<string> { "AAA010101AAA", "ZZZ990909ZZZ" });
            // Facturas counts the RFC's issued invoices: 2 for AAA010101AAA.
            Assert.Equal(2, Convert.ToInt32(general.Select("RFC = 'AAA010101AAA'")[0]["Facturas"]));
            // An RFC with no invoices still gets a summary row, with 0.
            Assert.Equal(0, Convert.ToInt32(general.Select("RFC = 'ZZZ990909ZZZ'")[0]["Facturas"]));
            // For clients the RFC is matched as receptor within the date range, so only U3 comes
            // back.
            DataTable facturas = eventos.GetFacturasEventos(OriginType.Clientes, "DDD040404DDD", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));
            Assert.Equal("U3", facturas.Rows.Cast<DataRow>().Single()["UUID"]);
            // A range whose start lies after its end throws exactly Exception.
            Assert.Throws<Exception>(() => eventos.GetFacturasEventos(OriginType.Clientes, "DDD040404DDD", new DateTime(2024, 2, 1), new DateTime(2024, 1, 1)));
            // OriginType.Ninguno is rejected with exactly Exception, even with a null date list.
            Assert.Throws<Exception>(() => eventos.GetInvoicesSummary(OriginType.Ninguno, "AAA010101AAA", null));
        }

        [Fact]
        public void ImportSummary_CountsDownloadedAndRemovedPerArticleAndType()
        {
            Instalado();
            // Worked example from these rows: 69 Firmes has A and B downloaded, C removed, total
            // 3. The Exigibles row is neither downloaded nor removed and yields no summary line.
            // In 69B, E counts as downloaded and F as removed, total 2.
            Exec("DELETE FROM LN69; DELETE FROM LN69B; DELETE FROM LN69BBis;" +
                 "INSERT INTO LN69 (NUM_DOC, RFC, Tipo, Descargado, Eliminado) VALUES (1, 'A', 'Firmes', 1, 0), (2, 'B', 'Firmes', 1, 0), (3, 'C', 'Firmes', 1, 1), (4, 'D', 'Exigibles', 0, 0);" +
                 "INSERT INTO LN69B (NUM_DOC, RFC, Tipo, Descargado) VALUES (1, 'E', 'Presunto', 1), (2, 'F', 'Presunto', 0)");
            DataTable resumen = new CLS_DowloadBAL().ResultImport();

            // The rows are ordered as strings, so the order ResultImport returns them in does not
            // matter.
            Assert.Equal(new[] { "69 Firmes 2 1 3", "69B Presunto 1 1 2" }, resumen.Rows.Cast<DataRow>()
                .Select(r => string.Join(" ", r["ArticuloLocal"], r["TipoLocal"], r["TOT_DescargadosLocal"], r["TOT_EliminadosLocal"], r["GranTotalLocal"])).OrderBy(s => s));
        }

        [Fact]
        public void SATDates_TextDatesAreReadAndImpossibleOnesRejected()
        {
            // The import reads the lists under es-MX (CLS_DownloadDAL.ImportarCSVLN sets it).
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");
            var f = new Funciones();
            // The date is read from its "day de month de year" text after the document number,
            // with Spanish month names.
            Assert.Equal(new DateTime(2020, 1, 15), f.GetFormattedDateByInfoSAT("Oficio 500-39-00-2020-1 de fecha 15 de enero de 2020"));
            // Upper case is read the same way.
            Assert.Equal(new DateTime(2019, 6, 3), f.GetFormattedDateByInfoSAT("OFICIO DE FECHA 3 DE JUNIO DE 2019"));
            // An impossible day gives DateTime.MinValue rather than an exception.
            Assert.Equal(DateTime.MinValue, f.GetFormattedDateByInfoSAT("de fecha 31 de febrero de 2021"));
            // Only the spelled-out form is read; a numeric date gives DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, f.GetFormattedDateByInfoSAT("15/01/2020"));
            // Of two dates joined by "//", this text yields the one after the separator, written
            // with a four-digit year first and an unpadded hour.
            Assert.Equal("2019-06-03 0:00:00", f.GetDateFormattedByInfoSAT("10 de marzo de 2020//3 de junio de 2019"));
            // Blank text, or text with no date, gives an empty string, not a MinValue date.
            Assert.Equal("", f.GetDateFormattedByInfoSAT(" "));
            Assert.Equal("", f.GetDateFormattedByInfoSAT("Oficio sin fecha"));
            // The time of day is dropped, and the result keeps a trailing space.
            Assert.Equal("15/01/2020 ", f.FormatDateStandard2("15/01/2020 03:30:00 p.m."));
            // The day comes first whatever the machine's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Under en-US the day is still read before the month.
            Assert.Equal(new DateTime(2019, 6, 3), f.GetFormattedDateByInfoSAT("OFICIO DE FECHA 3 DE JUNIO DE 2019"));
            // Sets the thread back to es-MX, the culture the import uses, rather than to whatever
            // the thread held before the test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");
        }

        [Fact]
        public void ExcelExportAndZip_TheZipHoldsTheWorkbook()
        {
            // A unique temp folder per run; the "N" format gives 32 hex digits with no dashes.
            string carpeta = Path.Combine(Path.GetTempPath(), "bl-xlsx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            var tabla = new DataTable();
            tabla.Columns.Add("RFC");
            tabla.Rows.Add("AAA010101AAA");
            string libro = Path.Combine(carpeta, "Resultado.xlsx");
            var f = new Funciones();
            f.ExportExcelXLSX(tabla, libro);
            // The zip is written beside the workbook with the same base name, and its path is
            // returned.
            string zip = f.ComprimirXLSXFile(libro);

            Assert.Equal(Path.Combine(carpeta, "Resultado.zip"), zip);
            // Reads the zip with DotNetZip and extracts the workbook by its entry name into
            // memory.
            using (var archivo = Ionic.Zip.ZipFile.Read(zip))
            using (var contenido = new MemoryStream())
            {
                archivo["Resultado.xlsx"].Extract(contenido);
                // Extract leaves the stream at its end, so it is rewound before ClosedXML reads
                // it.
                contenido.Position = 0;
                // The value sits in row 2 of sheet "Result", below the header row.
                Assert.Equal("AAA010101AAA", new ClosedXML.Excel.XLWorkbook(contenido).Worksheet("Result").Cell(2, 1).GetString());
            }
            // Removes the workbook, the zip and the folder together.
            Directory.Delete(carpeta, true);
        }

        [Fact]
        public void BLAQ_BLAR_Verification69B_FindsListedRFCsKeepsTheRunAndChangesStatus()
        {
            Instalado();
            // CCC030303CCC is a supplier listed in LN69B and LN69BDOF. DDD040404DDD is a client
            // listed twice in LN69B and once in the notifications. The two "LIMPIO" RFCs are
            // listed nowhere.
            Exec("DELETE FROM eSupplier; DELETE FROM eClient; DELETE FROM LN69B; DELETE FROM LN69BDOF; DELETE FROM LN69BNotificaciones; DELETE FROM RFCArticulo69B;" +
                 "INSERT INTO eSupplier (NUM_DOC, RFC, Nombre) VALUES (1, 'CCC030303CCC', 'TRES'), (2, 'ZZZ990909ZZZ', 'LIMPIO');" +
                 "INSERT INTO eClient (NUM_DOC, RFC, Nombre) VALUES (1, 'DDD040404DDD', 'CUATRO'), (2, 'YYY880808YYY', 'LIMPIO');" +
                 "INSERT INTO LN69B (NUM_DOC, RFC, Nombre, Tipo) VALUES (1, 'CCC030303CCC', 'TRES', 'Presunto'), (2, 'DDD040404DDD', 'CUATRO', 'Definitivo'), (3, 'DDD040404DDD', 'CUATRO', 'Presunto');" +
                 "INSERT INTO LN69BDOF (NUM_DOC, RFC, Nombre, Tipo) VALUES (1, 'CCC030303CCC', 'TRES', 'Presunto');" +
                 "INSERT INTO LN69BNotificaciones (NUM_DOC, RFC, Nombre, Tipo) VALUES (1, 'DDD040404DDD', 'CUATRO', 'Presunto')");
            // Keeps the last callback for each step name; a later callback with the same
            // StepCustom overwrites the earlier one.
            var pasos = new Dictionary<string, CLS_BackgroundResponseInfo>();
            var general = new CLS_VerificationLNBL(new CLS_LorvavexProcess_Info { Usuario = "u" }, "") { OriginVer = OriginVerification.Verificacion };
            general.OnCallback += (s, e) => pasos[e.StepCustom] = e;
            // Main origin, article 69B (passed as an int) and a complete verification.
            general.LoadDefaultValues(OriginType.Main, (int)ArticleType.Art69B, VerificationType.Completa);
            // A null RFC text makes the general run read the RFCs from eSupplier and eClient.
            general.Verificar(null);

            // On failure, the SHOWERROR step's message becomes the assertion message.
            Assert.False(pasos.ContainsKey("SHOWERROR"), pasos.ContainsKey("SHOWERROR") ? pasos["SHOWERROR"].MssgGral : "");
            // Sorted "RFC/Origen" pairs of a step's table, so row order does not matter.
            Func<string, string> encontrados = paso => string.Join(" ", pasos[paso].TableValue.Rows.Cast<DataRow>().Select(r => r["RFC"] + "/" + r["Origen"]).OrderBy(s => s));
            // DDD040404DDD appears once for each of its two LN69B rows.
            Assert.Equal("CCC030303CCC/Proveedores DDD040404DDD/Clientes DDD040404DDD/Clientes", encontrados("LOADONGRIDGENERALINICIO"));
            Assert.Equal("CCC030303CCC/Proveedores", encontrados("LOADONGRIDDOF"));
            Assert.Equal("DDD040404DDD/Clientes", encontrados("LOADONGRIDNOT"));
            DataTable resumen = pasos["LOADONGRIDRESUMEN"].TableValue;
            DataRow cuatro = resumen.Select("RFC = 'DDD040404DDD'").Single();
            // Summary columns are named after the list: DDD040404DDD counts 2 in 69B, 0 in the
            // client DOF list and 1 in the client notifications. The last two names come from
            // ArticleType.ToString().
            Assert.Equal(new object[] { 2, 0, 1 }, new[] { cuatro["69B"], cuatro[ArticleType.Articulo69BListaClientesDOF.ToString()], cuatro[ArticleType.Articulo69BNotificacionesClientesANTAISAT.ToString()] });
            // IDBITACORA carries the id of the run's log record.
            Assert.True(pasos["IDBITACORA"].IntValue > 0);
            // The run's history row, keyed by that id, records 1 in ClientesDuplicados for these
            // rows.
            Assert.Equal(1, Count("SELECT ClientesDuplicados FROM HistorialVerificacionArticulo69 WHERE Articulo = '69B' AND CVE_ENC = " + pasos["IDBITACORA"].IntValue));
            // One stored row per finding: CCC030303CCC once, DDD040404DDD twice.
            Assert.Equal(3, Count("SELECT COUNT(*) FROM RFCArticulo69B"));

            // Per record (the SAT grid's checked rows) and general (the summary's checked RFCs), as the forms call them.
            general.CambiarEstatusInvestigacion(Marcados(pasos["LOADONGRIDGENERALINICIO"].TableValue, "CCC030303CCC"), "En investigación");
            // The per-record status lands on CCC030303CCC's stored row.
            Assert.Equal("En investigación", Scalar("SELECT EstatusInvestigacion FROM RFCArticulo69B WHERE RFC = 'CCC030303CCC'"));
            general.CambiarEstatusInvestigacionGeneral(Marcados(resumen, "DDD040404DDD"), "Descartado");
            // The general status lands on both of DDD040404DDD's rows.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM RFCArticulo69B WHERE RFC = 'DDD040404DDD' AND EstatusInvestigacionGeneral = 'Descartado'"));
            // The summary row already held in memory is changed as well.
            Assert.Equal("Descartado", cuatro["EstatusInvestigacionGeneral"]);

            // BLAQ's form over that run and two more Verificar runs: its lists grouped by ORIGEN then TIPO, one total per group row.
            Carpetas();
            // Carpetas, called just before this, saved both download folders, so the form opens
            // without asking for them.
            using (var forma = new BlackListRibbonForm { CurrentArticle = ArticleType.Art69B, TipoVerificacion = VerificationType.Completa, OriginVer = OriginVerification.Verificacion })
            {
                forma.Show();
                // StartVerify runs twice through iPaperReportsTests' helpers, so the checks below
                // also cover a repeated run.
                for (int i = 0; i < 2; i++) iPaperReportsTests.SinModales(() => iPaperReportsTests.Llamar(forma, "StartVerify"));
                foreach (string vista in new[] { "gridViewSAT", "gridViewDOF", "gridViewNotificaciones" })
                {
                    // After two runs each grid is grouped by ORIGEN then TIPO only, with no
                    // grouping added twice.
                    Assert.Equal(new[] { "ORIGEN", "TIPO" }, Campo<GridView>(forma, vista).Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).Select(c => c.FieldName));
                    // Likewise a single group summary item per grid, not one per run.
                    Assert.Single(Campo<GridView>(forma, vista).GroupSummary);
                }
            }

            // BLAR: the RFCs typed, one per line; the one not listed is not found.
            pasos.Clear();
            // Individual style, with no OriginVer set; the RFCs come from the text passed to
            // Verificar.
            var individual = new CLS_VerificationLNBL(new CLS_LorvavexProcess_Info { Usuario = "u" }, "") { StyleType = GeneralOrIndividual.Individual };
            individual.OnCallback += (s, e) => pasos[e.StepCustom] = e;
            individual.LoadDefaultValues(OriginType.Main, (int)ArticleType.Art69B, VerificationType.Completa);
            // One RFC per line, separated by CRLF.
            individual.Verificar("DDD040404DDD\r\nZZZ990909ZZZ");
            // The listed RFC appears once per LN69B row, with origin "Individual"; ZZZ990909ZZZ is
            // not found.
            Assert.Equal("DDD040404DDD/Individual DDD040404DDD/Individual", encontrados("LOADONGRIDINDIVIDUALINICIO"));

            // BLAR's form with no RFC typed: Verificar says so and runs no verification.
            int corridas = Count("SELECT COUNT(*) FROM HistorialVerificacionArticulo69");
            // BLAR's form, opened to press Verificar with no RFC typed.
            using (var forma = new ArticleVerificationForm { CurrentArticle = ArticleType.Art69B, TipoVerificacion = VerificationType.Completa, OriginVer = OriginVerification.Verificacion })
            {
                forma.Show();
                // The form's Verificar command is reached through the Button whose Tag is the
                // private field barButtonItemVerificar.
                Button verificar = Controles(forma).OfType<Button>().Single(b => b.Tag == Campo<object>(forma, "barButtonItemVerificar"));
                // Exactly one modal message comes up when the button is clicked.
                Assert.Single(iPaperReportsTests.SinModales(verificar.PerformClick));
            }
            // No new history row, so no verification ran.
            Assert.Equal(corridas, Count("SELECT COUNT(*) FROM HistorialVerificacionArticulo69"));
        }

        /// <summary>
        /// Reads a private instance field by name and casts it to T. A missing name makes GetField
        /// return null, and the GetValue call then throws.
        /// </summary>
        static T Campo<T>(object forma, string nombre) => (T)forma.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(forma);

        /// <summary>
        /// Walks the control tree depth first, each parent before its children, recursing through
        /// Controls.
        /// </summary>
        static IEnumerable<Control> Controles(Control padre) => padre.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controles(c)));

        /// <summary>BLAE's two download folders, so that the verification forms open without asking for them.</summary>
        static void Carpetas()
        {
            // Reads the single saved configuration and writes it back with both folders set to the
            // temp path.
            var bal = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo info = bal.GetGeneralConfigInfo();
            info.DirDescargaCSV = info.DirDescargaXML = Path.GetTempPath();
            bal.Save(info);
        }

        /// <summary>Starts the SMTP sink of stubs/Services on a free port and points the host's SMTP settings (DBCLIENTCONFIGURATION) at it; returns its mail folder.</summary>
        internal static string SmtpSink()
        {
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so the sink can bind that port.
            var libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int port = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // A unique folder where the sink writes each received message as a file.
            string correo = Path.Combine(Path.GetTempPath(), "correo-" + Guid.NewGuid().ToString("N"));
            // Resolved by assembly-qualified name at run time; the type is created with (port,
            // folder) and then started.
            Type sink = Type.GetType("StandIn.Services.SmtpSink, Services");
            sink.GetMethod("Start").Invoke(Activator.CreateInstance(sink, port, correo), null);
            // Replaces the client configuration with a single row: loopback server, the free port,
            // SSL off, and the administrator address the mail is sent to.
            SqlHelper.ExecuteNonQuery("DELETE FROM DBCLIENTCONFIGURATION; INSERT INTO DBCLIENTCONFIGURATION (SMTPSERVER, SMTPPORT, SMTPLOGIN, SMTPPASS, SMTPSSL, ADMINISTRATOREMAIL) " +
                "VALUES ('127.0.0.1', " + port + ", 'listas@localhost', 'x', 0, 'admin@localhost')", CONFIG.EstuderConnectionString);
            return correo;
        }

        [Fact]
        public void BLAQ_Verification69_FindsTheListedRFCsAndTheMailCarriesTheListZipped()
        {
            Instalado();
            // AAA010101AAA is a listed supplier and DDD040404DDD a client listed twice (Firmes,
            // Exigibles); ZZZ990909ZZZ is not listed.
            Exec("DELETE FROM eSupplier; DELETE FROM eClient; DELETE FROM LN69; DELETE FROM RFCArticulo69;" +
                 "INSERT INTO eSupplier (NUM_DOC, RFC, Nombre) VALUES (1, 'AAA010101AAA', 'UNO'), (2, 'ZZZ990909ZZZ', 'LIMPIO');" +
                 "INSERT INTO eClient (NUM_DOC, RFC, Nombre) VALUES (1, 'DDD040404DDD', 'CUATRO');" +
                 "INSERT INTO LN69 (NUM_DOC, RFC, Nombre, Tipo) VALUES (1, 'AAA010101AAA', 'UNO', 'Firmes'), (2, 'DDD040404DDD', 'CUATRO', 'Firmes'), (3, 'DDD040404DDD', 'CUATRO', 'Exigibles')");
            var pasos = new Dictionary<string, CLS_BackgroundResponseInfo>();
            var general = new CLS_VerificationLNBL(new CLS_LorvavexProcess_Info { Usuario = "u" }, "") { OriginVer = OriginVerification.Verificacion };
            general.OnCallback += (s, e) => pasos[e.StepCustom] = e;
            general.LoadDefaultValues(OriginType.Main, (int)ArticleType.Art69, VerificationType.Completa);
            general.Verificar(null);
            DataTable sat = pasos["LOADONGRIDGENERALINICIO"].TableValue;
            Assert.Equal("AAA010101AAA/Proveedores DDD040404DDD/Clientes DDD040404DDD/Clientes", string.Join(" ", sat.Rows.Cast<DataRow>().Select(r => r["RFC"] + "/" + r["Origen"]).OrderBy(x => x)));
            // The summary's "69" column counts both of DDD040404DDD's list rows.
            Assert.Equal(2, Convert.ToInt32(pasos["LOADONGRIDRESUMEN"].TableValue.Select("RFC = 'DDD040404DDD'").Single()["69"]));

            string correo = SmtpSink();
            using (var forma = new BlackListRibbonForm { OriginVer = OriginVerification.Verificacion })
                forma.SendMailArticle(pasos["IDBITACORA"].IntValue, ArticleType.Art69, sat, "", "");
            // The sink must have written exactly one message.
            string eml = File.ReadAllText(Directory.GetFiles(correo).Single());
            Assert.Contains("To: admin@localhost", eml);
            // Finds the attachment part named SAT_*.zip, skips its remaining header lines up to
            // the blank line, then captures the base64 body lines.
            Match zip = Regex.Match(eml, @"filename=SAT_\S*\.zip\r\n(?:.+\r\n)*\r\n([A-Za-z0-9+/=\r\n]+)");
            // Convert.FromBase64String skips the CRLF line breaks inside the captured body.
            using (var archivo = Ionic.Zip.ZipFile.Read(new MemoryStream(Convert.FromBase64String(zip.Groups[1].Value))))
            using (var contenido = new MemoryStream())
            {
                // The zip holds a single entry, the results workbook.
                archivo.Single().Extract(contenido);
                contenido.Position = 0;
                // Some used cell in sheet "Result" holds the client RFC.
                Assert.Contains("DDD040404DDD", new ClosedXML.Excel.XLWorkbook(contenido).Worksheet("Result").CellsUsed().Select(c => c.GetString()));
            }
        }

        [Fact]
        public void AuditaNETInvoices_TheSubsetNeedsTheSatelliteAndShowsTheRFCInvoicesOfItsOrigin()
        {
            Instalado();
            // Removes the AuditaNET satellite and every subset, then adds one invoice issued by
            // AAA010101AAA, one received by it and one unrelated.
            Exec("DELETE FROM DBSATELITES WHERE NAME = 'AuditaNET'; DELETE FROM DBSUBSETS; DELETE FROM gComprobanteSATENC;" +
                 "INSERT INTO gComprobanteSATENC (NUM_DOC, UUID, RFCEmisor, RFCReceptor) VALUES (1, 'EMITIDA', 'AAA010101AAA', 'XXX'), (2, 'RECIBIDA', 'XXX', 'AAA010101AAA'), (3, 'OTRA', 'XXX', 'YYY')");
            var comprobantes = new ComprobantesBAL();
            // With no AuditaNET satellite registered, no subset is created and null comes back.
            Assert.Null(comprobantes.GetCreateSubsetFacturasByPagos(InvoicesModule.AuditaNET));
            Exec("INSERT INTO DBSATELITES (NAME) VALUES ('AuditaNET')");
            CLS_SubsetInfo subset = comprobantes.GetCreateSubsetFacturasByPagos(InvoicesModule.AuditaNET);
            // The subset returned is the one stored under the name SubSetFactByPagosAuditaNET_LN.
            Assert.Equal(subset.Id, new CLS_SubSet().GetSubSetConfiguration("SubSetFactByPagosAuditaNET_LN").Id);
            // As the forms' button: the subset's Id, the RFC and the Origen of the checked row.
            Func<string, string> facturas = origen =>
            {
                // MinetraParameters map the filter parameters to &RFC and &ORIGEN; the Hashtable
                // supplies their values, and OptionTypeId is the subset's Id as text.
                new CLS_Process().ExecuteProcess(new CLS_ButtonInfo { MinetraParameters = "FILTER_PARM01=&RFC;FILTER_PARM02=&ORIGEN", OptionTypeId = subset.Id.ToString(), Description = "Facturas" },
                    new Hashtable { { "FILTER_PARM01", "AAA010101AAA" }, { "FILTER_PARM02", origen } });
                // The newest open form holds the result, with its DataGridView as the first
                // control.
                Form forma = Application.OpenForms.Cast<Form>().Last();
                string uuids = string.Join(",", ((DataTable)((DataGridView)forma.Controls[0]).DataSource).Rows.Cast<DataRow>().Select(r => r["UUID"]).OrderBy(u => u));
                // Closing the form lets the next call's Last() find its own form.
                forma.Close();
                return uuids;
            };
            // Suppliers match the RFC as issuer, clients as receptor, and Individual matches
            // either; the unrelated invoice never appears.
            Assert.Equal("EMITIDA", facturas("Proveedores"));
            Assert.Equal("RECIBIDA", facturas("Clientes"));
            Assert.Equal("EMITIDA,RECIBIDA", facturas("Individual"));
        }

        /// <summary>A grid over the table with the rows of one RFC checked, as the forms' row selectors hold them.</summary>
        static GridCheckBoxRowSelector Marcados(DataTable tabla, string rfc)
        {
            // The GridControl is not kept; it binds the view to a DataView filtered to the one
            // RFC.
            var vista = new GridView();
            new GridControl { MainView = vista, DataSource = new DataView(tabla, "RFC = '" + rfc + "'", "", DataViewRowState.CurrentRows) };
            // The selector is built on the view before the rows are selected.
            var seleccion = new GridCheckBoxRowSelector(vista);
            // Every row visible through the filtered view is selected, so the checked rows are
            // exactly that RFC's rows.
            vista.SelectAll();
            return seleccion;
        }

        [Fact]
        public void BLAE_SavingTheFoldersUpdatesTheOneConfiguration()
        {
            Instalado();
            var bal = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo info = bal.GetGeneralConfigInfo();
            info.DirDescargaCSV = "/tmp/csv/";
            info.DirDescargaXML = "/tmp/xml/";
            bal.Save(info);
            // Saving updates the existing ConfiguracionLN row instead of adding one.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM ConfiguracionLN"));
            // Reading it back returns the saved XML folder.
            Assert.Equal("/tmp/xml/", bal.GetGeneralConfigInfo().DirDescargaXML);
        }

        [Fact]
        public void BLAB_DownloadsTheListsFromTheSettingsServiceAndImportsThem()
        {
            Instalado();
            // The same free-port approach as SmtpSink, this time for the settings service.
            var puerto = new TcpListener(IPAddress.Loopback, 0);
            puerto.Start();
            int port = ((IPEndPoint)puerto.LocalEndpoint).Port;
            puerto.Stop();
            Type servicio = Type.GetType("StandIn.Services.SettingsService, Services");
            // The service is created with (port, data folder) and serves files from ServicesData
            // beside the test binaries.
            servicio.GetMethod("Start").Invoke(Activator.CreateInstance(servicio, port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServicesData")), null);
            // Points the SOAP client's address setting at the local service.
            Ajuste("ConsultaConfiguracionesWS", "http://127.0.0.1:" + port + "/ConsultaConfiguracionesWS.asmx");
            string carpeta = Path.Combine(Path.GetTempPath(), "bl-listas-" + Guid.NewGuid().ToString("N"));
            var bal = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo info = bal.GetGeneralConfigInfo();
            // Both folders are created under a unique temp folder and saved with a trailing "/".
            info.DirDescargaCSV = Directory.CreateDirectory(Path.Combine(carpeta, "csv")).FullName + "/";
            info.DirDescargaXML = Directory.CreateDirectory(Path.Combine(carpeta, "xml")).FullName + "/";
            bal.Save(info);
            // Log rows before the run, to check that exactly one is added.
            int corridas = Count("SELECT COUNT(*) FROM BitacoraControl_LN");

            var descarga = new CLS_DowloadBAL();
            // Downloads the layouts and lists from the settings service and imports them into the
            // LN tables.
            descarga.DownloadLN();

            // The layouts go to the XML folder, the lists to the CSV folder.
            Assert.True(File.Exists(Path.Combine(carpeta, "xml", "LN69B_Local.xml")));
            // The list lands in the CSV folder under its table's name.
            Assert.True(File.Exists(Path.Combine(carpeta, "csv", "LN69B.csv")));
            // Imported rows counted by NUM_DOC > 0: 3 for LN69 and 4 for LN69B.
            Assert.Equal(3, Count("SELECT COUNT(*) FROM LN69 WHERE NUM_DOC > 0"));
            Assert.Equal(4, Count("SELECT COUNT(*) FROM LN69B WHERE NUM_DOC > 0"));
            // The row whose SAT date can't be read keeps its text, without a formatted date.
            Assert.Equal(DBNull.Value, Scalar("SELECT FechaSATPresuntoConFormato FROM LN69B WHERE RFC = 'EEE050505EEE'"));
            // A readable SAT date text is also stored as a DateTime.
            Assert.Equal(new DateTime(2020, 1, 15), Scalar("SELECT FechaSATPresuntoConFormato FROM LN69B WHERE RFC = 'CCC030303CCC'"));
            // FOL_ACT is set two past the last NUM_DOC (one folio skipped).
            Assert.Equal(5, Count("SELECT FOL_ACT FROM dbCONF_BLOQ WHERE DES_BLOQ = 'LN69'"));
            // Worked number: with LN69B's last NUM_DOC at 4, FOL_ACT becomes 6.
            Assert.Equal(6, Count("SELECT FOL_ACT FROM dbCONF_BLOQ WHERE DES_BLOQ = 'LN69B'"));
            // Each download run adds one BitacoraControl_LN row.
            Assert.Equal(corridas + 1, Count("SELECT COUNT(*) FROM BitacoraControl_LN"));
            // Three downloaded LN69B Presunto rows in the import summary.
            Assert.Equal(3, Convert.ToInt32(descarga.ResultImport().Select("ArticuloLocal = '69B' AND TipoLocal = 'Presunto'")[0]["TOT_DescargadosLocal"]));
            // The lists' dates, which the verification forms show as the last download (SAT and DOF).
            Assert.Equal(new[] { "14/02/2024", "14/02/2024", "09/02/2024" }, new[] { new CLS_DownloadDAL().UltimaFechaDocSAT69(), new CLS_DownloadDAL().UltimaFechaDocSAT69B(), new CLS_DownloadDAL().UltimaFechaDoc69B() });
            // Removes the downloaded files and their folders.
            Directory.Delete(carpeta, true);
        }

        /// <summary>
        /// Sets an appSetting (the program's App.config holds the service's address). Under Mono the first SOAP client
        /// swaps in System.Web's configuration, which keeps one appSettings collection: a client is made first, then the key set there.
        /// </summary>
        static void Ajuste(string clave, string valor)
        {
            // The client is built only for what its construction does to the configuration; any
            // exception from it is ignored.
            try { new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS(); } catch (Exception) { }
            // ConfigurationManager is looked up by its full assembly-qualified name, and its
            // static AppSettings property is read through reflection.
            var ajustes = (System.Collections.Specialized.NameValueCollection)Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                .GetProperty("AppSettings").GetValue(null);
            // AppSettings is read-only, and setting a key would throw NotSupportedException.
            // Clearing the non-public IsReadOnly flag of NameObjectCollectionBase allows the
            // write.
            typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ajustes, false);
            // The new value goes into the same collection the program reads its settings from.
            ajustes[clave] = valor;
        }

        [Fact]
        public void ImportLayout_ANewTableTakesTheBookColumnsAndLaterFields()
        {
            Instalado();
            // Builds a layout DataSet from "Name:TYPE" pairs, each a Field of size 25 with a
            // 1-based Position. For example, "RFC:TEXTO,Alta:FECHA" gives RFC at 1 and Alta at 2.
            Func<string, DataSet> layout = campos =>
            {
                var ds = new DataSet();
                ds.ReadXml(new StringReader("<LayoutLN>" + string.Concat(campos.Split(',').Select((c, i) => "<Field><FieldName>" + c.Split(':')[0] + "</FieldName><FieldType>" + c.Split(':')[1] +
                    "</FieldType><FieldSize>25</FieldSize><Position>" + (i + 1) + "</Position></Field>")) + "</LayoutLN>"));
                return ds;
            };
            var dal = new CLS_DownloadDAL();
            // The first call creates LNPRUEBA from the two-field layout.
            dal.AlterTableDinamic(layout("RFC:TEXTO,Alta:FECHA"), "LNPRUEBA");
            // An empty table with LNPRUEBA's columns, ready to be filled.
            DataTable fila = dal.GetStructureLN("LNPRUEBA", CONFIG.SystemConnectionString);
            DataRow nueva = fila.NewRow();
            // The book's own columns (CVE_BLOQ, NUM_DOC, USUARIO, FHA_ALTA) must be filled next to
            // the layout fields.
            foreach (var valor in new Dictionary<string, object> { { "CVE_BLOQ", 1 }, { "NUM_DOC", 1 }, { "USUARIO", "u" }, { "FHA_ALTA", DateTime.Now }, { "RFC", "AAA010101AAA" }, { "Alta", new DateTime(2020, 1, 15) } })
                nueva[valor.Key] = valor.Value;
            fila.Rows.Add(nueva);
            // Bulk-inserts the row under the same layout that created the table.
            dal.BulkIns(fila, "LNPRUEBA", layout("RFC:TEXTO,Alta:FECHA"), CONFIG.SystemConnectionString);
            Assert.Equal("AAA010101AAA", Scalar("SELECT RFC FROM LNPRUEBA WHERE NUM_DOC = 1"));

            // Two fields added to the layout alter the existing table in place.
            dal.AlterTableDinamic(layout("RFC:TEXTO,Alta:FECHA,Tipo:TEXTO,Vigente:BIT"), "LNPRUEBA");
            // The new BIT field Vigente is now a column of the table.
            Assert.True(dal.GetStructureLN("LNPRUEBA", CONFIG.SystemConnectionString).Columns.Contains("Vigente"));
        }
    }
}
