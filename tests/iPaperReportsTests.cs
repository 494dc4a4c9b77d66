/*
 * Drives the report screens through their private members: each test seeds a named database once
 * with Datos, sets private controls found by Campo, and invokes private handlers with Llamar. Any
 * call that may open a modal window is wrapped in SinModales, which closes the window so the test
 * does not block and hands it back for checks. Comparativo calls the comparison procedure
 * directly, so its rows can be checked against what the screens show. Pivot totals are read from
 * the DataGridView inside the pivot through Celdas and Totales. Tests that share a prefix share
 * the seeded rows, so rows one test adds remain for the later ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace Enterprise.Tests
{
    /// <summary>
    /// The report screens (IPAE, IPAD, IPAH and its result forms) and IPAR, on SAP, B2B and SAT rows: P-OK matches its
    /// complement, P-ERR's complement pays another amount, P-EXC is excluded (IPAN), V003's P-PROV is an excluded supplier (IPAQ),
    /// V004's P-NOERR (amount differs) is excluded from error validation (IPAP), P-PUE is a PUE invoice.
    /// </summary>
    [Collection("db")]
    public class iPaperReportsTests
    {
        /// <summary>
        /// The seed script registers eCompania in dbCONF_BLOQ and DBMAESTRA, and its Rfc is the
        /// RFCReceptor of every SAT row. SAP rows link to complements through CfdiUUID =
        /// IdDocumento. C-1 pays F-1 100, the same as P-OK. C-2 pays F-2 150 against P-ERR's 200.
        /// C-5 pays F-5 10 against P-NOERR's 80. F-3 and F-4 have no complement, and F-6 is marked
        /// PUE.
        /// </summary>
        const string Filas = @"CREATE TABLE eCompania (NUM_DOC INT, Rfc NVARCHAR(13), RazonSocial NVARCHAR(250))
INSERT INTO dbCONF_BLOQ (DES_BLOQ, FOL_ACT, ESTATUS) VALUES ('eCompania', 1, 'A')
INSERT INTO DBMAESTRA (CVE_BLOQ, TAB_ENC, TAB_DET) SELECT CVE_BLOQ, 'eCompania', '' FROM dbCONF_BLOQ WHERE DES_BLOQ = 'eCompania'
INSERT INTO eCompania VALUES (1, 'EMP010101AAA', 'Empresa')
INSERT INTO MaestraSAP (NUM_DOC, CompanyCode, PC, NumProveedor, RFCProveedor, NombreProveedor, PaymentNumRegistroSAP, CFDINumRegistroSAP, TipoDocumento, FechaPago, MontoPago, Moneda, TipoCambio, MontoMN, CfdiUUID, UsuarioPaper, FechaImportacion, FileName) VALUES
 (1, 'C1', 'PC', 'V001', 'AAA010101AAA', 'Uno', 'P-OK', 'R-1', 'KZ', '2026-01-15', 100, 'MXN', 1, 100, 'F-1', 'u', '2026-02-01', 'sap.txt'),
 (2, 'C1', 'PC', 'V002', 'BBB010101BBB', 'Dos', 'P-ERR', 'R-2', 'KZ', '2026-01-16', 200, 'MXN', 1, 200, 'F-2', 'u', '2026-02-01', 'sap.txt'),
 (3, 'C1', 'PC', 'V001', 'AAA010101AAA', 'Uno', 'P-EXC', 'R-3', 'KZ', '2026-01-17', 50, 'MXN', 1, 50, 'F-3', 'u', '2026-02-01', 'sap.txt'),
 (4, 'C1', 'PC', 'V003', 'CCC010101CCC', 'Tres', 'P-PROV', 'R-4', 'KZ', '2026-01-18', 70, 'MXN', 1, 70, 'F-4', 'u', '2026-02-01', 'sap.txt'),
 (5, 'C1', 'PC', 'V004', 'DDD010101DDD', 'Cuatro', 'P-NOERR', 'R-5', 'KZ', '2026-02-19', 80, 'MXN', 1, 80, 'F-5', 'u', '2026-03-01', 'sap.txt'),
 (6, 'C1', 'PC', 'V001', 'AAA010101AAA', 'Uno', 'P-PUE', 'R-6', 'KZ', '2026-01-20', 60, 'MXN', 1, 60, 'F-6', 'u', '2026-02-01', 'sap.txt')
INSERT INTO MaestraB2B (NUM_DOC, NumProveedor, RFCProveedor, NombreProveedor, CfdiUUID, TipoComprobante, FechaEmision, Total, Moneda, Estatus, UsuarioPaper, FechaImportacion, FileName) VALUES
 (1, 'V001', 'AAA010101AAA', 'Uno', 'F-1', 'I', '2026-01-10', 100, 'MXN', 'Vigente', 'b', '2026-02-02', 'b2b.xml'),
 (2, 'V002', 'BBB010101BBB', 'Dos', 'F-9', 'I', '2026-01-11', 300, 'MXN', 'Vigente', 'b', '2026-02-02', 'b2b.xml')
INSERT INTO gMaestraSAT (NUM_DOC, UUID, RFCEmisor, RFCReceptor, FechaEmision, Monto, Efecto, Estatus) VALUES
 (1, 'C-1', 'AAA010101AAA', 'EMP010101AAA', '2026-01-20', 100, 'P', 'Vigente'),
 (2, 'C-2', 'BBB010101BBB', 'EMP010101AAA', '2026-01-21', 150, 'P', 'Vigente'),
 (3, 'C-5', 'DDD010101DDD', 'EMP010101AAA', '2026-02-22', 10, 'P', 'Vigente')
INSERT INTO ComplementosPagosPagoSAT (NUM_DOC, UUID, FechaPago, Monto) VALUES (1, 'C-1', '2026-01-15', 100), (2, 'C-2', '2026-01-16', 150), (3, 'C-5', '2026-02-19', 10)
INSERT INTO ComplementosPagosDoctoRelacionadoSAT (NUM_DOC, UUID, IdPagoSAT, IdDocumento, ImpPagado) VALUES (1, 'C-1', 1, 'F-1', 100), (2, 'C-2', 2, 'F-2', 150), (3, 'C-5', 3, 'F-5', 10)
INSERT INTO gComprobanteSATENC (NUM_DOC, UUID, MetodoPago) VALUES (1, 'F-1', 'PPD'), (2, 'F-6', 'PUE')";

        /// <summary>
        /// Prefixes already seeded in this process. Add returns false on a repeat, so the script
        /// runs once per prefix.
        /// </summary>
        static readonly HashSet<string> Sembradas = new HashSet<string>();
        /// <summary>
        /// Static is included alongside Instance so that Campo and Llamar also find static members.
        /// </summary>
        const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>Fresh databases after IPAA with the rows above; SP_Aud_PaperComparativo02 installed again, as IPAA does, now that the company's RFC exists.</summary>
        static void Datos(string prefix, bool excluir)
        {
            // Runs before the seeded check so that each call re-points the connections, even when
            // the prefix was seeded earlier.
            iPaperDb.Use(prefix);
            if (!Sembradas.Add(prefix)) return;
            // Must run before the procedure install below, because the install needs the company's
            // RFC to be present.
            SqlHelper.ExecuteNonQuery(Filas, CONFIG.SystemConnectionString);
            new CLS_Reports_BAL().VerifyDefaultProcedurePaper02();
            // IPREGLAS passes false so its test can snapshot the results before the exclusions
            // exist.
            if (excluir) Excluir();
        }

        /// <summary>The exclusions, through the classes IPAN, IPAQ and IPAP save with.</summary>
        static void Excluir()
        {
            // Excludes P-EXC by payment number. The next two calls exclude V003 as a supplier and
            // V004 from error validation.
            new CLS_ExcluirComplementosPaper_BAL().Save(new CLS_ExcluirComplementosPaper_Info { PaymentNumRegistroSAP = "P-EXC", Usuario = "u" });
            new CLS_ExcluirProveedoresAndErroresBAL().Save(new CLS_ExcluirProveedoresAndErrores_Info { RFCProveedor = "CCC010101CCC", NumProveedor = "V003", TipoExclusion = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor.ToString() });
            new CLS_ExcluirProveedoresAndErroresBAL().Save(new CLS_ExcluirProveedoresAndErrores_Info { RFCProveedor = "DDD010101DDD", NumProveedor = "V004", TipoExclusion = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.ExcluirProveedor.ToString() });
        }

        /// <summary>SP_Aud_PaperComparativo02 called the way xIPC100016's Consultar calls it (filters left empty).</summary>
        static DataTable Comparativo()
        {
            // Empty strings for every filter, so the procedure returns all rows.
            var parametros = new Hashtable { { "@FHAINI", "" }, { "@FHAFIN", "" }, { "@RFCBusqueda", "" }, { "@NumProveedor", "" } };
            return SqlHelper.GetTableFromStoredProcedure("SP_Aud_PaperComparativo02", parametros, CONFIG.SystemConnectionString, 999);
        }

        /// <summary>
        /// Maps each payment number to its Definicion. ToDictionary throws on a duplicate key, so a
        /// payment listed twice fails the test.
        /// </summary>
        static Dictionary<string, string> Definiciones(DataTable datos) => datos.Rows.Cast<DataRow>().ToDictionary(r => r["DoctodePago39"].ToString(), r => r["Definicion"].ToString());

        /// <summary>
        /// GetField returns null for a missing name, which surfaces here as a
        /// NullReferenceException. A field of the wrong type throws InvalidCastException.
        /// </summary>
        static T Campo<T>(object form, string nombre) => (T)form.GetType().GetField(nombre, Privado).GetValue(form);

        /// <summary>
        /// Event handlers are called with null sender and args, so this works only for handlers
        /// that don't read them. An overloaded name makes GetMethod throw AmbiguousMatchException.
        /// Exceptions from the handler arrive wrapped in TargetInvocationException.
        /// </summary>
        internal static object Llamar(object form, string metodo, params object[] argumentos) => form.GetType().GetMethod(metodo, Privado).Invoke(form, argumentos);

        /// <summary>
        /// Runs act; each window it shows modally is kept and closed (a question is answered Yes), so no dialog waits for a user.
        /// abierta reads a window before it closes (the screens dispose some when they close).
        /// </summary>
        internal static List<Form> SinModales(Action act, Action<Form> abierta = null)
        {
            // Collects the windows in the order they were found. The list also marks which ones
            // have already been handled.
            var vistas = new List<Form>();
            // A Windows Forms Timer ticks on the UI thread through the message loop. ShowDialog
            // runs its own loop, so ticks keep firing while act is blocked inside a modal window.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Snapshots with ToList because closing a form changes Application.OpenForms
                // during the loop, which would break enumeration.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !vistas.Contains(f)).ToList())
                {
                    // The form is recorded before the callback and the close, so a later tick
                    // cannot handle it twice.
                    vistas.Add(f);
                    abierta?.Invoke(f);
                    // A button counts as Yes by its DialogResult or by its text with the mnemonic
                    // '&' stripped, so "&Yes" matches.
                    var si = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.Text.Replace("&", "") == "Yes");
                    // Without a Yes button, Close ends the modal window, which answers ShowDialog
                    // with Cancel.
                    if (si != null) si.PerformClick(); else f.Close();
                }
            };
            timer.Start();
            // The timer is stopped in finally, so a failing act cannot leave ticks running into
            // later tests.
            try { act(); } finally { timer.Stop(); timer.Dispose(); }
            return vistas;
        }

        /// <summary>The cross table a pivot shows (row fields, per month and data field, then the totals: count and sum).</summary>
        static DataTable Celdas(PivotGridControl pivot) => (DataTable)pivot.Controls.OfType<DataGridView>().Single().DataSource;

        /// <summary>
        /// Takes the row whose first cell is fila and keeps its last two columns, the count and the
        /// sum, as decimals. Single throws if the label is missing or repeated.
        /// </summary>
        static object[] Totales(DataTable celdas, string fila) =>
            celdas.Rows.Cast<DataRow>().Single(r => r[0].ToString() == fila).ItemArray.Skip(celdas.Columns.Count - 2).Select(v => (object)Convert.ToDecimal(v)).ToArray();

        /// <summary>
        /// Checks that IPAE lists the four registered reports, offers ten prompts for the first
        /// one, and, with Tipo set to B2B, returns the two B2B invoices.
        /// </summary>
        [Fact]
        public void IpaeListsTheRegisteredReportsAndRunsOneWithItsPrompts()
        {
            // Shares the IPREP seed with the other screen tests. Rows that those tests add stay in
            // the database.
            Datos("IPREP", true);
            using (var form = new xIPC100012())
            {
                form.Show();
                var combo = Campo<ComboBox>(form, "comboBoxReporte");
                Assert.Equal(new[] { "ReportePaper", "ReporteBitacoraExclusiones", "ReporteBitacoraExclusionesNotasCredito", "BitacoradeModificacionesInterfaseSAP" },
                    ((IEnumerable)combo.DataSource).Cast<CLS_ReportInfo>().Select(r => r.Name).ToArray());
                combo.SelectedIndex = 0;
                var preguntas = (DataTable)Campo<GridControl>(form, "gridControl1").DataSource;
                Assert.Equal(10, preguntas.Rows.Count);
                // Only the Tipo prompt is filled. The result below is exactly the two MaestraB2B
                // rows, F-1 and F-9.
                preguntas.Select("Filtro = '@Tipo'")[0]["Valor"] = "B2B";

                // Exactly one modal window opens, the report viewer, and its source table holds
                // the result.
                var visor = Assert.Single(SinModales(() => Llamar(form, "barButtonItemEjecutar_ItemClick", null, null)));
                var resultado = ((LORVAVEX.MINETRA.WinForms.eBook.Forms.ReportViewerForm)visor).ReportSource.Tables[0];
                Assert.Equal(new[] { "F-1", "F-9" }, resultado.Rows.Cast<DataRow>().Select(r => r["CfdiUUID"].ToString()).OrderBy(x => x).ToArray());
            }
        }

        /// <summary>
        /// Each query result is written as Origen:CfdiUUID and sorted, so assertions don't depend
        /// on grid order.
        /// </summary>
        [Fact]
        public void IpadFiltersSelectTheRows()
        {
            Datos("IPREP", true);
            using (var form = new xIPC100013())
            {
                Func<string[]> consultar = () => { Llamar(form, "barButtonItemConsultar_ItemClick", null, null);
                    return ((DataTable)Campo<GridControl>(form, "gridControl1").DataSource).Rows.Cast<DataRow>().Select(r => r["Origen"] + ":" + r["CfdiUUID"]).OrderBy(x => x).ToArray(); };
                Campo<TextBox>(form, "textBoxRFC").Text = "AAA010101AAA";
                // For the RFC filter, V001 has SAP rows F-1, F-3 and F-6 plus the B2B F-1. P-EXC
                // still appears, so this screen does not apply the IPAN exclusion.
                Assert.Equal(new[] { "B2B:F-1", "SAP:F-1", "SAP:F-3", "SAP:F-6" }, consultar());

                Campo<ComboBox>(form, "comboBoxTipo").SelectedItem = "SAP";
                Campo<ComboBox>(form, "comboBoxTipoUUID").SelectedItem = "PAGO";
                Campo<TextBox>(form, "textBoxUUID").Text = "C-1";
                // With SAP, payment UUID C-1 selects only the invoice that complement relates,
                // F-1.
                Assert.Equal(new[] { "SAP:F-1" }, consultar());

                // The chained assignment clears both text filters, so only the date filter applies
                // next.
                Campo<TextBox>(form, "textBoxRFC").Text = Campo<TextBox>(form, "textBoxUUID").Text = "";
                Campo<ComboBox>(form, "comboBoxCampoFecha").SelectedItem = "FechaComplemento";
                var inicio = Campo<DateTimePicker>(form, "dateTimePickerInicio");
                var fin = Campo<DateTimePicker>(form, "dateTimePickerFin");
                inicio.Value = new DateTime(2026, 1, 21); fin.Value = new DateTime(2026, 2, 28);
                inicio.Checked = fin.Checked = true;
                // With both pickers checked and FechaComplemento chosen, C-1's payment date falls
                // before the start. C-2 and C-5 fall inside, giving F-2 and F-5.
                Assert.Equal(new[] { "SAP:F-2", "SAP:F-5" }, consultar());
            }
        }

        [Fact]
        public void IpahComparativeSummaryDetailsAndExportsHoldTheSameRows()
        {
            Datos("IPREP", true);
            var datos = Comparativo();
            using (var form = new ComparativeReportForm(datos))
            {
                form.Show();
                DataTable celdas = null;
                // The callback copies the summary pivot's cross table while the window is still
                // open.
                var resumen = (SummaryForm)Assert.Single(SinModales(() => Llamar(form, "barButtonItemResumen_ItemClick", null, null), f => celdas = Celdas(Campo<PivotGridControl>(f, "ResumenpivotGridControl"))));
                var pivot = Campo<PivotGridControl>(resumen, "ResumenpivotGridControl");
                // After the exclusions, the correct complements are P-OK 100 and P-NOERR 80, count
                // 2 and sum 180. The erroneous one is P-ERR alone at 200, so the total is 3 rows
                // and 380.
                Assert.Equal(new object[] { 2m, 180m }, Totales(celdas, "Complementos De Pagos Correctos"));
                Assert.Equal(new object[] { 1m, 200m }, Totales(celdas, "Complementos De Pagos Erroneos"));
                Assert.Equal(new object[] { 3m, 380m }, Totales(celdas, "Total"));

                // The row index of the correct complements in the cross table becomes the cell
                // handed to the double-click handler, together with the Definicion field.
                int fila = celdas.Rows.IndexOf(celdas.Select("c0 = 'Complementos De Pagos Correctos'")[0]);
                var campo = pivot.Fields.Cast<PivotGridField>().First(f => f.FieldName == "Definicion");
                DataTable porProveedor = null;
                var proveedores = (SupplierDetailsForm)Assert.Single(SinModales(() => Llamar(resumen, "ResumenpivotGridControl_CellDoubleClick", pivot, new PivotCellEventArgs(campo, fila)),
                    f => porProveedor = Celdas(Campo<PivotGridControl>(f, "ResultpivotGridControl"))));
                // The supplier breakdown of that cell keeps the summary's numbers, 2 rows and 180.
                Assert.Equal(new object[] { 2m, 180m }, Totales(porProveedor, "Total"));
                var detalle = (DetailForm)Assert.Single(SinModales(() => Llamar(proveedores, "TodosbarButtonItem_ItemClick", null, null)));
                Assert.Equal(new[] { "P-NOERR", "P-OK" }, detalle.DtPrin.Rows.Cast<DataRow>().Select(r => r["DoctodePago39"].ToString()).OrderBy(x => x).ToArray());

                string carpeta = Path.Combine(Path.GetTempPath(), "ipah-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(carpeta);
                string csv = Path.Combine(carpeta, "c.csv"), xlsx = Path.Combine(carpeta, "c.xlsx");
                using (var writer = new StreamWriter(csv))
                    ComparativeReportForm.WriteDataTable(datos, writer, true);
                SinModales(() => Llamar(form, "ExportGridToExcel", xlsx, Campo<GridView>(form, "ReporteComparativogridView"), Campo<GridControl>(form, "gridControl1"), true));
                var pagos = new[] { "P-ERR", "P-NOERR", "P-OK" };
                // Skips the CSV header, then takes the second column with its quotes trimmed. Both
                // exports hold the same three payments.
                Assert.Equal(pagos, File.ReadAllLines(csv).Skip(1).Select(l => l.Split(',')[1].Trim('"')).OrderBy(x => x).ToArray());
                using (var libro = new XLWorkbook(xlsx))
                    Assert.Equal(pagos, libro.Worksheet(1).RowsUsed().Select(r => r.Cell(1).GetString()).Where(v => v.StartsWith("P-")).OrderBy(x => x).ToArray());

                // A workbook read back: a blank cell keeps the later values under their own headers.
                using (var libro = new XLWorkbook())
                {
                    var hoja = libro.AddWorksheet("Hoja1");
                    hoja.Cell(1, 1).SetValue("Pago"); hoja.Cell(1, 2).SetValue("Error"); hoja.Cell(1, 3).SetValue("Monto");
                    hoja.Cell(2, 1).SetValue("P-OK"); hoja.Cell(2, 3).SetValue("100");
                    libro.SaveAs(Path.Combine(carpeta, "l.xlsx"));
                }
                // GetExcel receives the file name, folder and file name again. The blank B2 comes
                // back as "", and "100" stays in the third column.
                Assert.Equal(new object[] { "P-OK", "", "100" }, form.GetExcel("l.xlsx", carpeta, "l.xlsx").Tables[0].Rows[0].ItemArray);
            }
        }

        /// <summary>
        /// Compares the procedure's Definicion for each payment before and after the exclusions are
        /// saved.
        /// </summary>
        [Fact]
        public void ComparativoMatchesErrsAndLeavesOutTheExclusions()
        {
            Datos("IPREGLAS", false);
            var antes = Definiciones(Comparativo());
            Assert.Equal("Pagos Sin Complemento", antes["P-EXC"]);
            Assert.Equal("Pagos Sin Complemento", antes["P-PROV"]);
            Assert.Equal("Complementos De Pagos Erroneos", antes["P-NOERR"]);
            // P-PUE's invoice F-6 is marked PUE, and the procedure leaves it out even before any
            // exclusion.
            Assert.False(antes.ContainsKey("P-PUE"));

            Excluir();
            var datos = Comparativo();
            // P-EXC and P-PROV drop out. P-NOERR, whose 80 against 10 no longer counts as an
            // error, moves to the correct complements.
            Assert.Equal(new Dictionary<string, string> { { "P-OK", "Complementos De Pagos Correctos" }, { "P-NOERR", "Complementos De Pagos Correctos" }, { "P-ERR", "Complementos De Pagos Erroneos" } }, Definiciones(datos));
            var error = datos.Select("DoctodePago39 = 'P-ERR'")[0];
            Assert.Equal("R", error["StatusP"]);
            // P-ERR's SAP amount of 200 differs from its complement's 150, which gives status R
            // and an amount error.
            Assert.StartsWith("Monto diferente(", error["Errores"].ToString());
            Assert.Equal("", datos.Select("DoctodePago39 = 'P-NOERR'")[0]["Errores"]);

            // The comparative report colours the erroneous complement only.
            using (var form = new ComparativeReportForm(datos))
            {
                form.Show();
                var vista = Campo<GridView>(form, "ReporteComparativogridView");
                // Raises the row style handler for each data row and keeps the payment numbers
                // whose background comes back in the highlight colour.
                var coloreados = Enumerable.Range(0, vista.DataRowCount).Where(i =>
                {
                    var e = new RowStyleEventArgs(i);
                    Llamar(form, "ReporteComparativogridView_RowStyle", vista, e);
                    return e.Appearance.BackColor == Color.FromArgb(255, 255, 183);
                }).Select(i => vista.GetRowCellValue(i, "DoctodePago39")).ToArray();
                Assert.Equal(new object[] { "P-ERR" }, coloreados);
            }
        }

        [Fact]
        public void IpahSendsOneMailPerNotifiedPaymentToItsContactsAndNextTimeTheNextTemplate()
        {
            // Uses its own prefix, so the extra C2 row and the contacts don't reach the IPREP
            // tests.
            Datos("IPCORREO", true);
            // P-SIN (no complement) is of company C2, which has no escalation contacts.
            SqlHelper.ExecuteNonQuery("INSERT INTO MaestraSAP (NUM_DOC, CompanyCode, PC, NumProveedor, RFCProveedor, NombreProveedor, PaymentNumRegistroSAP, CFDINumRegistroSAP, TipoDocumento, FechaPago, MontoPago, Moneda, TipoCambio, MontoMN, CfdiUUID, UsuarioPaper, FechaImportacion, FileName) " +
                "VALUES (7, 'C2', 'PC', 'V005', 'EEE010101EEE', 'Cinco', 'P-SIN', 'R-7', 'KZ', '2026-01-21', 90, 'MXN', 1, 90, 'F-7', 'u', '2026-02-01', 'sap.txt')", CONFIG.SystemConnectionString);
            // V002's supplier contact and two escalation contacts, at levels 1 and 2, are all for
            // C1/PC.
            new CLS_PProveedores_BAL().Save(new CLS_PProveedores_Info { Vendor = "V002", TaxNumber1 = "BBB010101BBB", Name = "Dos", Email = "dos@prov.mx", CompanyCode = "C1", PC = "PC" });
            new CLS_PDirectorio_BAL().Save(new CLS_PDirectorio_Info { Nombre = "Uno", Email = "n1@empresa.mx", NivelDeEscalacion = 1, CompanyCode = "C1", PC = "PC" });
            new CLS_PDirectorio_BAL().Save(new CLS_PDirectorio_Info { Nombre = "Dos", Email = "n2@empresa.mx", NivelDeEscalacion = 2, CompanyCode = "C1", PC = "PC" });
            // The returned string is used as a folder where each sent mail appears as a file.
            string correo = BlackListsNETTests.SmtpSink();
            // Each call builds a fresh report from the procedure, clicks send, and reads the
            // single result window as "payment status error recipients".
            Func<string[]> enviar = () =>
            {
                using (var form = new ComparativeReportForm(Comparativo()))
                {
                    form.Show();
                    var resultado = (DetailForm)Assert.Single(SinModales(() => Llamar(form, "barButtonItemEnviarCorreos_ItemClick", null, null)));
                    return resultado.DtPrin.Rows.Cast<DataRow>().Select(r => r["DoctodePago39"] + " " + r["StatusEnvio"] + " " + r["Error"] + " " + r["EnviadoA"]).OrderBy(x => x).ToArray();
                }
            };

            // P-ERR goes to the level 1 contact and the supplier. P-SIN fails with "Sin
            // destinatarios" and no recipients. The double space comes from P-ERR's empty Error.
            Assert.Equal(new[] { "P-ERR True  n1@empresa.mx;dos@prov.mx", "P-SIN False Sin destinatarios " }, enviar());
            // Single shows that only one mail was written: P-SIN sent none.
            string eml = File.ReadAllText(Directory.GetFiles(correo).Single());
            Assert.Contains("Subject: Solicitud CFDI Complemento de Pago", eml);
            Assert.Contains("To: n1@empresa.mx, dos@prov.mx", eml);
            // The body after the first blank line is base64. Decoded, it lists P-ERR's amount
            // error.
            Assert.Contains("<li>Monto diferente(", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(eml.Substring(eml.IndexOf("\r\n\r\n")))));

            // IPAH again: the mail in IPAK's mailbox makes P-ERR's next mail Plantilla 2, to contacts up to level 2.
            Assert.Equal(new[] { "P-ERR True  n1@empresa.mx;n2@empresa.mx;dos@prov.mx", "P-SIN False Sin destinatarios " }, enviar());
            // The mailbox screen shows both of P-ERR's mails, one per template.
            using (var bandeja = new xIPC100022())
            {
                bandeja.Show();
                var filas = ((DataTable)Campo<GridControl>(bandeja, "gridControl1").DataSource).Rows.Cast<DataRow>();
                Assert.Equal(new[] { "P-ERR Plantilla 1", "P-ERR Plantilla 2" }, filas.Select(r => r["DoctodePago39"] + " " + r["Plantilla"]).OrderBy(x => x).ToArray());
            }
        }

        [Fact]
        public void IparListsAnObjectOutsideDboAndMovesIt()
        {
            Datos("IPREP", true);
            // The object sits in a schema other than dbo so that IPAR lists it.
            SqlHelper.ExecuteNonQuery("CREATE SCHEMA ventas", CONFIG.SystemConnectionString);
            SqlHelper.ExecuteNonQuery("CREATE TABLE ventas.Pedidos (Id INT) INSERT INTO ventas.Pedidos VALUES (7)", CONFIG.SystemConnectionString);
            using (var form = new xIPC100038())
            {
                form.Show();
                var objetos = (DataTable)Campo<GridControl>(form, "gridControl1").DataSource;
                Assert.Equal(new object[] { "ventas", "Pedidos" }, objetos.Rows.Cast<DataRow>().Select(r => new[] { r["Esquema"], r["Objeto"] }).Single());

                // After the move the list is empty, and the row with value 7 is read back from
                // dbo.Pedidos.
                SinModales(() => Llamar(form, "barButtonItemCambiar_ItemClick", null, null));
                Assert.Empty(((DataTable)Campo<GridControl>(form, "gridControl1").DataSource).Rows);
                Assert.Equal(7, Convert.ToInt32(iPaperDb.Scalar("SELECT Id FROM dbo.Pedidos")));
            }
        }
    }
}
