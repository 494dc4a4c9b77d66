/*
 * Drives iPaper's WinForms screens and the business classes behind their buttons against the
 * shared IPSCR test database, checking what lands in its tables, folders and grids. Private fields
 * and Load handlers are reached through reflection by Campo and Cargar, so a screen's load logic
 * runs without the form being shown. Directorios points the SAP and B2B import settings at fresh
 * temporary folders, so each import test starts with empty folders. The tests all use the same
 * database prefix, which is installed only on the first Use, so rows left by one test stay visible
 * to the next and several queries filter on this test's own keys.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The iPaper screens (configuration, imports, catalogs, IPAQ), through their Load handlers or the classes their buttons call.</summary>
    [Collection("db")]
    public class iPaperScreensTests
    {
        /// <summary>
        /// Reads a private instance field by name and casts it to T; GetField returns null for an
        /// unknown or misspelled name, so the call then fails with a NullReferenceException rather
        /// than a clear message.
        /// </summary>
        static T Campo<T>(Form form, string nombre) => (T)form.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Runs a form's Load handler directly by building its name from the runtime type, e.g.
        /// xIPC100010 gives "xIPC100010_Load", and passes the form itself as sender with
        /// EventArgs.Empty.
        /// </summary>
        static void Cargar(Form form) => form.GetType().GetMethod(form.GetType().Name + "_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

        /// <summary>IPAC's folders (import, processed, error) for SAP and B2B under a new temporary folder.</summary>
        static CLS_ConfPaper_Info Directorios()
        {
            // A new 32-hex-digit Guid per call keeps each test's folders apart, so files from an
            // earlier run can't be picked up.
            string raiz = Path.Combine(Path.GetTempPath(), "ipaper-dirs-" + Guid.NewGuid().ToString("N"));
            // Starts from the stored settings when there are any, so only the six folder paths
            // change and the other settings are kept.
            var conf = new CLS_ConfPaper_BAL().GetConfig() ?? new CLS_ConfPaper_Info();
            conf.DirImportacionSAP = Path.Combine(raiz, "sap"); conf.DirProcesadosSAP = Path.Combine(raiz, "sapok"); conf.DirErrorSAP = Path.Combine(raiz, "saperr");
            conf.DirImportacionB2B = Path.Combine(raiz, "b2b"); conf.DirProcesadosB2B = Path.Combine(raiz, "b2bok"); conf.DirErrorB2B = Path.Combine(raiz, "b2berr");
            foreach (string dir in new[] { conf.DirImportacionSAP, conf.DirProcesadosSAP, conf.DirErrorSAP, conf.DirImportacionB2B, conf.DirProcesadosB2B, conf.DirErrorB2B })
                Directory.CreateDirectory(dir);
            // The settings are saved before being read back, because the import screens read their
            // folders from the stored configuration, not from this object.
            new CLS_ConfPaper_BAL().Save(conf);
            // Returns the re-read configuration, so the asserts use the paths as they were stored.
            return new CLS_ConfPaper_BAL().GetConfig();
        }

        [Fact]
        public void SapImportAutomaticLogsBadLineAndRefusesTheSameFileTwice()
        {
            // Use installs the iPaper tables only the first time a prefix is seen in the run, so
            // later tests reuse the same database.
            iPaperDb.Use("IPSCR");
            var conf = Directorios();
            // The two good lines carry fourteen tab-separated fields each, while the third carries
            // only three, which is why its logged error is expected to mention 14.
            string lineas = "C1\tPC\tV001\tAAA010101AAA\tUno\tPAGO-A\tCFDI-A\tKZ\t2026-01-15\t100.50\tMXN\t1\t100.50\tU-A\n" +
                            "C1\tPC\tV002\tBBB010101BBB\tDos\tPAGO-B\tCFDI-B\tKG\t2026-01-16\t20\tMXN\t1\t20\tU-B\n" +
                            "C1\tPC\tmala\n";
            File.WriteAllText(Path.Combine(conf.DirImportacionSAP, "sap1.txt"), lineas);
            // With InicioAutomatico set, running Load is enough for the asserts below to find
            // every file in the SAP import folder processed.
            Cargar(new xIPC100010 { InicioAutomatico = true });

            // Only the two well-formed lines are counted; the NUM_DOC > 0 filter counts rows with
            // a positive key only.
            Assert.Equal(2, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM MaestraSAP WHERE FileName = 'sap1.txt' AND NUM_DOC > 0")));
            var bitacora = new CLS_BitacoraPaper_BAL();
            // The log header for the file is looked up by name, and its details hold one row per
            // input line, good or bad, hence three.
            var detalle = bitacora.CargarDetallesBitacora(Convert.ToInt32(iPaperDb.Scalar("SELECT NUM_DOC FROM BitacoraPaper WHERE FileName = 'sap1.txt'")));
            Assert.Equal(3, detalle.Rows.Count);
            // The detail table is filtered to the third line, the short one, and its Error text
            // must name the expected field count.
            Assert.Contains("14", detalle.Select("Linea = 3")[0]["Error"].ToString());
            // A file with at least one bad line ends up in the SAP error folder even though its
            // good lines were imported.
            Assert.True(File.Exists(Path.Combine(conf.DirErrorSAP, "sap1.txt")));

            // IPAL: Detalles, then a query by file name, fill the detail grid; its columns stay bound to the data.
            using (var ipal = new xIPC100024())
            {
                Cargar(ipal);
                // Every row of the log grid is selected first, since the Detalles button works on
                // the selected log entries.
                Campo<DevExpress.XtraGrid.Views.Grid.GridView>(ipal, "gridView1").SelectAll();
                iPaperReportsTests.Llamar(ipal, "barButtonItemDetalles_ItemClick", null, null);
                Campo<TextBox>(ipal, "textBoxArchivo").Text = "sap1.txt";
                iPaperReportsTests.Llamar(ipal, "barButtonItemConsultar_ItemClick", null, null);
                // The DataTable bound to the detail grid is read back so its columns can be
                // compared with the grid view's.
                var datos = (DataTable)Campo<DevExpress.XtraGrid.GridControl>(ipal, "gridControl2").DataSource;
                var columnas = Campo<DevExpress.XtraGrid.Views.Grid.GridView>(ipal, "gridView2").Columns.Select(c => c.FieldName).ToArray();
                Assert.Equal(7, columnas.Length);
                // Each of the seven grid columns must name a column of the bound table; the column
                // name is passed as the failure message.
                Assert.All(columnas, c => Assert.True(datos.Columns.Contains(c), c));
            }

            // The same file again: refused, nothing imported or logged twice.
            File.WriteAllText(Path.Combine(conf.DirImportacionSAP, "sap1.txt"), lineas);
            Cargar(new xIPC100010 { InicioAutomatico = true });
            // Without the NUM_DOC filter this counts every row for the file, so a second import of
            // the same name would raise it above two.
            Assert.Equal(2, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM MaestraSAP WHERE FileName = 'sap1.txt'")));
            // The file name is what identifies a processed file, so the second copy gets no second
            // log header.
            Assert.Equal(1, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM BitacoraPaper WHERE FileName = 'sap1.txt'")));
            // The refused copy is also moved out of the import folder, which is left empty.
            Assert.Empty(Directory.GetFiles(conf.DirImportacionSAP));
        }

        [Fact]
        public void B2BImportAutomaticTakesGoodReceiptsAndLogsTheBadOne()
        {
            iPaperDb.Use("IPSCR");
            var conf = Directorios();
            // Builds one Comprobante element whose UUID and issue date vary; the other fields are
            // the same for every receipt.
            Func<string, string, string> comprobante = (uuid, fecha) => $"<Comprobante><NumProveedor>V1</NumProveedor><RFCProveedor>AAA010101AAA</RFCProveedor><CfdiUUID>{uuid}</CfdiUUID>" +
                $"<TipoComprobante>I</TipoComprobante><FechaEmision>{fecha}</FechaEmision><Total>10.5</Total><Moneda>MXN</Moneda><Estatus>Vigente</Estatus></Comprobante>";
            // B-1 and B-2 carry real dates, while B-3's FechaEmision is a plain word, so only B-3
            // should fail.
            File.WriteAllText(Path.Combine(conf.DirImportacionB2B, "b2b1.xml"), "<Comprobantes>" + comprobante("B-1", "2026-01-10") + comprobante("B-2", "2026-01-11") + comprobante("B-3", "enero") + "</Comprobantes>");
            File.WriteAllText(Path.Combine(conf.DirImportacionB2B, "b2b2.xml"), "no es XML");
            Cargar(new xIPC100014 { InicioAutomatico = true });

            // Two of the three receipts in b2b1.xml reach MaestraB2B, the ones with valid dates.
            Assert.Equal(2, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM MaestraB2B WHERE FileName = 'b2b1.xml'")));
            // Joins the file's log header to its details and expects the one detail marked not
            // imported to be B-3.
            Assert.Equal("B-3", iPaperDb.Scalar("SELECT d.CfdiUUID FROM BitacoraPaperDET d INNER JOIN BitacoraPaper b ON b.NUM_DOC = d.NUM_DOC WHERE b.FileName = 'b2b1.xml' AND d.Importado = 0"));
            // Like the SAP import, a file with any failed receipt is moved to the error folder.
            Assert.True(File.Exists(Path.Combine(conf.DirErrorB2B, "b2b1.xml")));
            // A file that isn't XML: logged with its error and moved to the error folder.
            Assert.NotEmpty(Convert.ToString(iPaperDb.Scalar("SELECT ErrorImportacion FROM BitacoraPaper WHERE FileName = 'b2b2.xml'")));
            Assert.True(File.Exists(Path.Combine(conf.DirErrorB2B, "b2b2.xml")));
        }

        [Fact]
        public void SuppliersAndContactsImportRulesAndIpaqExclusions()
        {
            iPaperDb.Use("IPSCR");
            // IPAI: a supplier already there is found by its Vendor (the import skips it), as is a row without Vendor; a contact is saved.
            var proveedores = new CLS_PProveedores_BAL();
            // Q1's name starts with "(E)", which later makes it the only candidate in the IPAQ
            // "(E)" list; Q2 has a plain name and is left out.
            proveedores.Save(new CLS_PProveedores_Info { Vendor = "Q1", TaxNumber1 = "QQQ010101QQ1", Name = "(E) Proveedor Q1" });
            proveedores.Save(new CLS_PProveedores_Info { Vendor = "Q2", TaxNumber1 = "QQQ010101QQ2", Name = "Proveedor Q2" });
            // The CSV shares the workbook's name and differs only in its extension.
            string xlsx = Path.Combine(Path.GetTempPath(), "ipai-" + Guid.NewGuid().ToString("N") + ".xlsx"), csv = Path.ChangeExtension(xlsx, ".csv");
            // The header row has six columns but the data rows fill only the first three; the
            // workbook's row 1 is the header, so Q1 is row 2, Q4 row 3 and the blank Vendor row 4.
            string[][] filas = { new[] { "Vendor", "TaxNumber1", "Name", "Email", "CompanyCode", "PC" }, new[] { "Q1", "QQQ010101QQ1", "Uno" }, new[] { "Q4", "QQQ010101QQ4", "Cuatro" }, new[] { "", "QQQ010101QQ5", "Sin Vendor" } };
            using (var wb = new XLWorkbook())
            {
                var hoja = wb.AddWorksheet("Hoja1");
                // ClosedXML cells are 1-based, so array index f, c goes to cell f + 1, c + 1.
                for (int f = 0; f < filas.Length; f++)
                    for (int c = 0; c < filas[f].Length; c++)
                        hoja.Cell(f + 1, c + 1).SetValue(filas[f][c]);
                wb.SaveAs(xlsx);
            }
            // The CSV holds a header and one data row with only Vendor and TaxNumber1.
            File.WriteAllText(csv, "Vendor,TaxNumber1\nQ6,QQQ010101QQ6\n");
            using (var ipai = new xIPC100018())
            {
                // Runs the screen's private import for a file, with the flag choosing supplier or
                // contact mode, then turns its private result table into "Fila:Error" strings.
                Func<string, bool, string[]> importar = (archivo, prov) => { iPaperReportsTests.Llamar(ipai, "ImportarArchivo", archivo, prov);
                    return Campo<DataTable>(ipai, "DtResultado").Rows.Cast<DataRow>().Select(r => r["Fila"] + ":" + r["Error"]).ToArray(); };
                // In supplier mode Q1 is refused as already stored, Q4 is imported with an empty
                // error, and the row without a Vendor is refused.
                Assert.Equal(new[] { "2:El proveedor ya existe", "3:", "4:El Vendor está vacío" }, importar(xlsx, true));
                // Q4 is stored with the tax number from its row.
                Assert.Equal("QQQ010101QQ4", proveedores.GetEntityObject("Q4").TaxNumber1);
                // In contact mode the same workbook fails on row 2 because it has no Nombre
                // column.
                Assert.Equal("2:Falta la columna Nombre", importar(xlsx, false)[0]);
                // The CSV gives exactly one result, reported on row 0 instead of a sheet row.
                Assert.StartsWith("0:", Assert.Single(importar(csv, true)));
            }
            // A contact saved through its business class is stored in PContacto.
            new CLS_PDirectorio_BAL().Save(new CLS_PDirectorio_Info { Nombre = "Ana", Email = "ana@example.com", NivelDeEscalacion = 1 });
            Assert.Equal(1, Convert.ToInt32(iPaperDb.Scalar("SELECT COUNT(*) FROM PContacto WHERE Nombre = 'Ana'")));

            // IPAQ "(E)" import: only the (E) suppliers, and one already excluded is skipped.
            var exclusion = new CLS_ExcluirProveedoresAndErroresBAL();
            // Candidates are limited to Vendors starting with Q because the shared database may
            // hold other "(E)" suppliers; Q4, imported as "Cuatro", has no "(E)" prefix either.
            var candidatos = proveedores.GetProveedoresE().Rows.Cast<DataRow>().Where(r => r["Vendor"].ToString().StartsWith("Q")).ToList();
            Assert.Equal("Q1", Assert.Single(candidatos)["Vendor"]);
            // ValidarProveedorExcluido returns 0 while no exclusion exists for that RFC and
            // number, and non-zero once one is saved.
            Assert.Equal(0, exclusion.ValidarProveedorExcluido("QQQ010101QQ1", "Q1"));
            exclusion.Save(new CLS_ExcluirProveedoresAndErrores_Info { NumProveedor = "Q1", RFCProveedor = "QQQ010101QQ1", Proveedor = "(E) Proveedor Q1",
                TipoExclusion = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor.ToString() });
            Assert.NotEqual(0, exclusion.ValidarProveedorExcluido("QQQ010101QQ1", "Q1"));

            // IPAQ Excel import reads the columns Vendor, Tax ID, Vendor Name.
            string libro = Path.Combine(Path.GetTempPath(), "excluir-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var wb = new XLWorkbook())
            {
                var hoja = wb.AddWorksheet("Hoja1");
                hoja.Cell(1, 1).SetValue("Vendor"); hoja.Cell(1, 2).SetValue("Tax ID"); hoja.Cell(1, 3).SetValue("Vendor Name");
                hoja.Cell(2, 1).SetValue("Q3"); hoja.Cell(2, 2).SetValue("QQQ010101QQ3"); hoja.Cell(2, 3).SetValue("Proveedor Q3");
                wb.SaveAs(libro);
            }
            using (var form = new xIPC100036())
            {
                // GetExcel takes the full path together with its folder and file name and returns
                // a DataSet; the first sheet's header row becomes the column names.
                var fila = form.GetExcel(libro, Path.GetDirectoryName(libro), Path.GetFileName(libro)).Tables[0].Rows[0];
                Assert.Equal(new[] { "Q3", "QQQ010101QQ3", "Proveedor Q3" }, new[] { fila["Vendor"], fila["Tax ID"], fila["Vendor Name"] });
            }

            // Eliminar: the row leaves the list.
            int id = Convert.ToInt32(exclusion.GetExclusionProveedor().Select("NumProveedor = 'Q1'")[0]["NUM_DOC"]);
            exclusion.Delete(id);
            Assert.Empty(exclusion.GetExclusionProveedor().Select("NumProveedor = 'Q1'"));
        }

        [Fact]
        public void DeleteAndModifySapRecordsWriteTheModificationLog()
        {
            iPaperDb.Use("IPSCR");
            var paper = new CLS_Paper_BAL();
            // Name "Antes" is the value that the modification log must record as the old one.
            paper.Save(new CLS_Paper_Info { NumProveedor = "M1", RFCProveedor = "MMM010101MMM", NombreProveedor = "Antes", PaymentNumRegistroSAP = "PAGO-M", CFDINumRegistroSAP = "CFDI-M",
                TipoDocumento = "KZ", FechaPago = new DateTime(2026, 2, 1), MontoPago = 5, MontoMN = 5, TipoCambio = 1, Moneda = "MXN", CfdiUUID = "U-M" });
            // Filters SAP records by RFC, with the other two filters left empty.
            DataTable registros = paper.GetRegistrosSAP("MMM010101MMM", "", "");
            // Maps the listed row back to an entity so it can be edited and passed to
            // ModificarRegistro.
            var registro = LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.CLS_LibroPaper_DAL.GetEntityObject<CLS_Paper_Info>(registros.Rows[0]);
            registro.NombreProveedor = "Después";
            // The second argument is the user written with the change.
            paper.ModificarRegistro(registro, "u");
            Assert.Equal("Después", paper.GetEntityObject(registro.Id).NombreProveedor);
            var log = iPaperDb.Table("SELECT Campo, ValorAnterior, ValorNuevo FROM BitacoraUpdateAndExcludePaper WHERE PaymentNumRegistroSAP = 'PAGO-M'");
            // Only the one changed field is logged, as a single row holding field name, old value
            // and new value.
            Assert.Equal(new object[] { "NombreProveedor", "Antes", "Después" }, Assert.Single(log.Rows.Cast<DataRow>()).ItemArray);

            // Delete is expected to report one affected record, after which the RFC lists nothing.
            Assert.Equal(1, paper.Delete(registro.Id));
            Assert.Equal(0, paper.GetRegistrosSAP("MMM010101MMM", "", "").Rows.Count);
        }

        [Fact]
        public void SettingsTemplatesAndMailboxAreReadBackByTheirScreens()
        {
            iPaperDb.Use("IPSCR");
            var conf = new CLS_ConfPaper_BAL().GetConfig() ?? new CLS_ConfPaper_Info();
            // Days are stored as one comma-separated string of day names, and the time as HH:mm.
            conf.DiasEjecucion = "Lunes,Viernes";
            conf.HoraEjecucion = "06:30";
            new CLS_ConfPaper_BAL().Save(conf);
            using (var ipag = new xIPC100015())
            {
                Cargar(ipag);
                Assert.Equal("06:30", Campo<TextBox>(ipag, "textBoxHora").Text);
                // The days come back as the checked items of the list, in list order, matching the
                // stored string.
                Assert.Equal(new object[] { "Lunes", "Viernes" }, Campo<CheckedListBox>(ipag, "checkedListBoxDias").CheckedItems.Cast<object>().ToArray());
            }

            var plantillas = new CLS_EmailTemplate();
            // "Plantilla 3" is one of the six templates that IPAA seeds.
            var plantilla = plantillas.GetEmailTemplate("Plantilla 3");
            plantilla.Subject = "Asunto editado";
            plantillas.Save(plantilla);
            using (var ipaj = new xIPC100019())
            {
                Cargar(ipaj);
                // The screen's private template table must show the edited subject, so the screen
                // reads stored templates when it loads.
                Assert.Equal("Asunto editado", Campo<DataTable>(ipaj, "DtPlantillas").Select("Name = 'Plantilla 3'")[0]["Subject"]);
            }

            // An outbox message with its own payment document number, so the grid row can be found
            // among others in the shared database.
            new CLS_OutBoxPaper_BAL().Save(new CLS_OutBoxPaper_Info { DoctodePago39 = "PAGO-K", Para = "prov@example.com", Asunto = "Complemento", Body = "<p>x</p>", Plantilla = "Plantilla 1" });
            using (var ipak = new xIPC100022())
            {
                Cargar(ipak);
                var grid = Campo<DevExpress.XtraGrid.GridControl>(ipak, "gridControl1");
                Assert.Single(((DataTable)grid.DataSource).Select("DoctodePago39 = 'PAGO-K'"));
            }
        }

        [Fact]
        public void IpagSavesTheScheduleAndRegistersTheWeeklyImports()
        {
            iPaperDb.Use("IPSCR");
            // The password is set because it is written into the task's command lines next to the
            // login "u" that Use sets.
            LORVAVEX.PROCNASA.GLOBAL.gUsuario.Password = "clave";
            // The weekly task is written as a text file under the Tasks folder next to the test
            // binaries.
            string tarea = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tasks", "iPaper SAP B2B.txt");
            string programa = "Exec: " + Application.ExecutablePath + " u clave ";
            using (var ipag = new xIPC100015())
            {
                ipag.Show();
                var dias = Campo<CheckedListBox>(ipag, "checkedListBoxDias");
                // Checks exactly the days whose indexes are given, sets the hour and presses Save,
                // which must raise exactly one message.
                Action<string, int[]> guardar = (hora, marcados) =>
                {
                    // Index 0 is Lunes, 1 Martes and 3 Jueves, as the saved strings below show.
                    for (int i = 0; i < dias.Items.Count; i++) dias.SetItemChecked(i, marcados.Contains(i));
                    Campo<TextBox>(ipag, "textBoxHora").Text = hora;
                    Assert.Single(iPaperReportsTests.SinModales(() => iPaperReportsTests.Llamar(ipag, "barButtonItemGuardar_ItemClick", null, null)));
                };
                // Reads the stored days and hour back as one string, e.g. "Lunes,Jueves 06:30".
                Func<string> guardada = () => { var conf = new CLS_ConfPaper_BAL().GetConfig(); return conf.DiasEjecucion + " " + conf.HoraEjecucion; };

                guardar("06:30", new[] { 0, 3 });
                Assert.Equal("Lunes,Jueves 06:30", guardada());
                // The task file holds the name, the weekly schedule with English day names and the
                // hour, and one Exec line each for IPAB and IPAF.
                Assert.Equal(new[] { "Name: iPaper SAP B2B", "Weekly: Monday, Thursday at 06:30", programa + "IPAB True", programa + "IPAF True" }, File.ReadAllLines(tarea));

                // A second save replaces both the stored schedule and the task's lines rather than
                // adding to them.
                guardar("22:10", new[] { 1 });
                Assert.Equal("Martes 22:10", guardada());
                Assert.Equal(new[] { "Name: iPaper SAP B2B", "Weekly: Tuesday at 22:10", programa + "IPAB True", programa + "IPAF True" }, File.ReadAllLines(tarea));

                // An hour that isn't HH:mm is refused: nothing saved, the task stays.
                guardar("25:99", new[] { 1 });
                // A failed save leaves the previous schedule stored.
                Assert.Equal("Martes 22:10", guardada());
                Assert.Contains("Weekly: Tuesday at 22:10", File.ReadAllLines(tarea));
            }
        }

        [Fact]
        public void ExclusionsAddListRemoveAndTheirLog()
        {
            iPaperDb.Use("IPSCR");
            // IPAN: payments excluded from the complement.
            var pagos = new CLS_ExcluirComplementosPaper_BAL();
            // The exclusion is saved together with a reason and a user; saving writes an Alta
            // entry in the log.
            pagos.Save(new CLS_ExcluirComplementosPaper_Info { PaymentNumRegistroSAP = "PAGO-N", Motivo = "Anticipo", Usuario = "u" });
            // ValidarPagoExcluido is non-zero while the payment is excluded.
            Assert.NotEqual(0, pagos.ValidarPagoExcluido("PAGO-N"));
            int id = Convert.ToInt32(pagos.GetExclusiones().Select("PaymentNumRegistroSAP = 'PAGO-N'")[0]["NUM_DOC"]);
            // Removing the exclusion also records the user and adds a Baja entry.
            pagos.Delete(id, "u");
            Assert.Empty(pagos.GetExclusiones().Select("PaymentNumRegistroSAP = 'PAGO-N'"));
            // Lists a payment's log actions in NUM_DOC order, joined with commas, e.g.
            // "Alta,Baja".
            Func<string, string> acciones = pago => string.Join(",", iPaperDb.Table("SELECT Accion FROM BitacoraUpdateAndExcludePaper WHERE PaymentNumRegistroSAP = '" + pago + "' ORDER BY NUM_DOC")
                .Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal("Alta,Baja", acciones("PAGO-N"));

            // IPAS: a credit note excluded from the SAP interface and included again.
            var paper = new CLS_Paper_BAL();
            // The record's TipoDocumento is the credit-note type, so the type filter below finds
            // it.
            paper.Save(new CLS_Paper_Info { NumProveedor = "S1", RFCProveedor = "SSS010101SSS", PaymentNumRegistroSAP = "PAGO-S", CFDINumRegistroSAP = "NC-S", TipoDocumento = CLS_Paper_BAL.NotaCredito, FechaPago = DateTime.Today, Moneda = "MXN" });
            int nota = Convert.ToInt32(paper.GetRegistrosSAP("SSS010101SSS", "", CLS_Paper_BAL.NotaCredito).Rows[0]["NUM_DOC"]);
            // true excludes the note from the interface and false includes it again; each call is
            // logged as Alta or Baja for its payment.
            paper.ExcluirNotaCredito(nota, true, "Duplicada", "u");
            Assert.True(paper.GetEntityObject(nota).ExcluirInterfase);
            paper.ExcluirNotaCredito(nota, false, "Duplicada", "u");
            Assert.False(paper.GetEntityObject(nota).ExcluirInterfase);
            Assert.Equal("Alta,Baja", acciones("PAGO-S"));

            // IPAP: a supplier excluded from error validation is listed there and not among IPAQ's exclusions.
            var proveedores = new CLS_ExcluirProveedoresAndErroresBAL();
            // ExcluirProveedor is the type that lists a supplier among error exclusions, not among
            // IPAQ's supplier exclusions.
            string tipo = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.ExcluirProveedor.ToString();
            using (var alta = new xIPC100037 { TipoExclusion = tipo })
            {
                // Empty number and RFC: refused with a message, nothing stored.
                int antes = proveedores.GetExclusionErrores().Rows.Count;
                // Saving with empty fields must raise exactly one message.
                Assert.Single(iPaperReportsTests.SinModales(() => iPaperReportsTests.Llamar(alta, "barButtonItemGuardar_ItemClick", null, null)));
                Assert.Equal(antes, proveedores.GetExclusionErrores().Rows.Count);
                Campo<TextBox>(alta, "textBoxNumProveedor").Text = "P1";
                Campo<TextBox>(alta, "textBoxRFC").Text = "PPP010101PPP";
                Campo<TextBox>(alta, "textBoxProveedor").Text = "Uno";
                // With number, RFC and name filled in, the same Save stores the exclusion.
                iPaperReportsTests.SinModales(() => iPaperReportsTests.Llamar(alta, "barButtonItemGuardar_ItemClick", null, null));
            }
            // The three-argument check also matches on the exclusion type.
            Assert.NotEqual(0, proveedores.ValidarProveedorExcluido("PPP010101PPP", "P1", tipo));
            Assert.Single(proveedores.GetExclusionErrores().Select("NumProveedor = 'P1'"));
            Assert.Empty(proveedores.GetExclusionProveedor().Select("NumProveedor = 'P1'"));
        }
    }
}
