/*
 * Handles the reporting side of a comparative-report form: it exports the grid to Excel or CSV,
 * sets print layout, highlights rows, opens a summary dialog, builds recipient and error lists for
 * notification emails, and reads Excel workbooks into DataSets. The toolbar handlers share the
 * bEnableEvents flag and splashScreenManager1. Each one clears the flag and shows a wait form
 * while it works, then restores both on success or failure. dt_grid is the source for both the CSV
 * export and the summary dialog. dt_Errores must get its columns from CrearTablaErrores before
 * InsertarCorreosErroresyExitosos adds rows. GetExcel first calls BorderTemp to make an autofitted
 * copy, then reads that copy rather than the given file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;

namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    public partial class ComparativeReportForm
    {
        #region Exportar Formatos Diferentes

        private void ExportViewToExcel(string FileName, GridView DataView, GridControl GridC, bool AutoSize)
        {
        
            string Extension = new FileInfo(FileName).Extension;
            DataView.OptionsPrint.PrintFooter = false;
            DataView.OptionsPrint.UsePrintStyles = false;
            DataView.OptionsPrint.AutoWidth = AutoSize;
            DataView.OptionsPrint.ExpandAllDetails = true;
            DataView.OptionsPrint.ExpandAllGroups = true;
            DataView.OptionsBehavior.AutoPopulateColumns = true;
            DataView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            // Sizes columns to their content before exporting, so the file gets the fitted widths.
            // With AutoSize true, AutoWidth instead makes the printed columns fit the page width.
            DataView.BestFitColumns();
            // This setting is static, so WYSIWYG stays the default for every later export in the
            // process, not only this one.
            DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
            // Always writes the xlsx format, whatever extension FileName carries.
            DataView.ExportToXlsx(FileName);
            // A missing file at this path is treated as a failed save; an existing file is opened
            // with the program the OS associates with its extension.
            if (System.IO.File.Exists(FileName))
            {
                try
                {
                    System.Diagnostics.Process.Start(FileName);
                }
                catch
                {
                    MessageBox.Show("El archivo no se pudo abrir." + Environment.NewLine + Environment.NewLine + "Path: " + FileName, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("El archivo no se pudo guardar." + Environment.NewLine + Environment.NewLine + "Path: " + FileName, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The completion message comes after either outcome, so on failure the user sees two
            // dialogs.
            MessageBox.Show("Exportación Terminada", "Exportación", MessageBoxButtons.OK);
        }

        #endregion
        #region

        /// <summary>
        /// The column order here must match the indexes row[0] to row[8] used by
        /// InsertarCorreosErroresyExitosos. Calling this twice throws on the duplicate column
        /// names.
        /// </summary>
        private void CrearTablaErrores()
        {
            dt_Errores.Columns.Add("StatusEnvio", typeof(bool));
            dt_Errores.Columns.Add("DoctodePago39");
            dt_Errores.Columns.Add("RFC");
            dt_Errores.Columns.Add("Proveedor");
            dt_Errores.Columns.Add("Nivel");
            dt_Errores.Columns.Add("Error");
            dt_Errores.Columns.Add("Comentarios");
            dt_Errores.Columns.Add("EnviadoA");
            dt_Errores.Columns.Add("Estatus");
        }

        private void InsertarCorreosErroresyExitosos(bool? StatusCorreo, string DoctodePago39, string RFC, string Proveedor, string Nivel, string Error, string Comentarios, string EnviadoA, string Estatus)
        {
            // Fills the row by position, so the argument order must match the column order set in
            // CrearTablaErrores: status, payment document, RFC, supplier, level, error, comments,
            // recipients, status text.
            DataRow row = dt_Errores.NewRow();
            // A null status is stored as DBNull, because a DataRow column takes DBNull rather than
            // null for an empty value.
            if (StatusCorreo == null)
            {
                row[0] = System.DBNull.Value;
            }
            else
            {
                row[0] = StatusCorreo;
            }
            row[1] = DoctodePago39;
            row[2] = RFC;
            row[3] = Proveedor;
            row[4] = Nivel;
            row[5] = Error;
            row[6] = Comentarios;
            row[7] = EnviadoA;
            row[8] = Estatus;
            dt_Errores.Rows.Add(row);
        }

        /// <summary>
        /// Each of the six flags must hold a bool, since a DBNull would make the cast throw. The
        /// checks run in order and each true flag overwrites the message, so the highest-numbered
        /// true flag wins. For example, with Plantilla2 and Plantilla5 both true the result is
        /// "Plantilla 5"; with none true it is an empty string.
        /// </summary>
        private string SelecciondePlantilla(DataRow nRow)
        {
            string Mensaje = string.Empty;
            if ((bool)nRow["Plantilla1"])
            {

                Mensaje = "Plantilla 1";
            }

            if ((bool)nRow["Plantilla2"])
            {

                Mensaje = "Plantilla 2";
            }
            if ((bool)nRow["Plantilla3"])
            {

                Mensaje = "Plantilla 3";
            }
            if ((bool)nRow["Plantilla4"])
            {

                Mensaje = "Plantilla 4";
            }
            if ((bool)nRow["Plantilla5"])
            {

                Mensaje = "Plantilla 5";
            }
            if ((bool)nRow["Plantilla6"])
            {

                Mensaje = "Plantilla 6";
            }
            return Mensaje;
        }

        /// <summary>
        /// Builds a semicolon-separated address list from the contacts that the business layer
        /// loads for the given level, company code and PC, then appends Correo at the end.
        /// </summary>
        private string ListaCorreosCC(string Correo, int NivelEscalacionContacto, string CompanyCode, string PC)
        {
            try
            {
                DataTable dt_users;
                string lista_correos = string.Empty;
                dt_users = new CLS_PDirectorio_BAL().CargarListaContactosbyNiveles(NivelEscalacionContacto, CompanyCode, PC);
                // A list is built only when the loaded table has at least one row whose
                // NivelDeEscalacion equals the requested level; otherwise the result stays empty
                // and Correo is not appended either.
                if ((dt_users != null) && dt_users.Rows.Count > 0 && dt_users.Select("NivelDeEscalacion =" + NivelEscalacionContacto) != null && dt_users.Select("NivelDeEscalacion =" + NivelEscalacionContacto).Length > 0)
                {
                    // Takes column index 3 of every loaded row, not only the rows that matched the
                    // level filter above. Three rows holding a, b and c give "a;b;c".
                    foreach (DataRow nRow in dt_users.Rows)
                    {
                        if (lista_correos == "")
                        {
                            lista_correos = nRow[3].ToString();
                        }
                        else
                        {
                            lista_correos = lista_correos + ";" + nRow[3].ToString();
                        }


                    }
                    // An empty Correo adds nothing; otherwise it goes last, so "a;b" with Correo
                    // "x" becomes "a;b;x".
                    if (Correo != "")
                    {
                        lista_correos = lista_correos + ";" + Correo;
                    }
                }
            
            return  lista_correos;
        }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries a method-name
                // prefix.
                throw new System.Exception("ListaCorresosCC: " + ex.Message);
            }
        }

        
        #endregion

        /// <summary>
        /// Gives rows classified as erroneous payment complements a pale yellow background.
        /// </summary>
        private void ReporteComparativogridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            string Clasificacion = string.Empty;
            // Group rows and any read failure, such as a null Definicion cell, leave Clasificacion
            // empty, so those rows keep their default style.
            try
            {
                GridView view = sender as GridView;

                if (view.IsDataRow(e.RowHandle))
                {
                    Clasificacion = (ReporteComparativogridView.GetRowCellValue(e.RowHandle, ReporteComparativogridView.Columns["Definicion"])).ToString();
                }
            }
            catch
            {

            }

            if (Clasificacion == "Complementos De Pagos Erroneos")
            {
                e.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 183);
            }
        }

        private void ActualizarEnvio(string DoctoPago39Envio)
        {
            // Commits any pending cell edit first, so the values read below are the current ones.
            this.ReporteComparativogridView.PostEditor();
            var AMailC = ReporteComparativogridView.Columns["CantidadeMail"];
            string DoctoPago39 = string.Empty;
            int Cantidad = 0;

            // Adds one to CantidadeMail in every data row whose DoctodePago39 equals the sent
            // document, so a document listed in three rows gets three increments. A CantidadeMail
            // value that is not numeric makes Convert throw.
            for (int i = 0; i < ReporteComparativogridView.DataRowCount; i++)
            {
                if (ReporteComparativogridView.IsDataRow(i))
                {
                    DoctoPago39 = (ReporteComparativogridView.GetRowCellValue(i, "DoctodePago39")).ToString();
                    if (DoctoPago39 == DoctoPago39Envio)
                    {
                        Cantidad = (Convert.ToInt32((ReporteComparativogridView.GetRowCellValue(i, "CantidadeMail")).ToString()) + 1);
                        ReporteComparativogridView.SetRowCellValue(i, AMailC, Cantidad);
                    }
                }
            }
        }
        private void barButtonItemResumen_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // While another handler has cleared bEnableEvents, this click does nothing, which
                // stops the dialog from opening twice.
                if (bEnableEvents == true)
                {
                    this.bEnableEvents = false;
                    Cursor = Cursors.WaitCursor;
                    if (splashScreenManager1.IsSplashFormVisible == false)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        this.splashScreenManager1.ShowWaitForm();
                        this.splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                        // Lets the wait form paint before the blocking work below starts.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    SummaryForm summaryForm = new SummaryForm();
                    DataView view = new DataView(dt_grid);
                    // Keeps one row per distinct combination of the four columns. For example, two
                    // detail rows with the same document, month, definition and amount become one
                    // summary row, while dt_grid goes to the dialog whole as the detail table.
                    DataTable distinctValues = view.ToTable(true, "DoctodePago39", "Mes", "Definicion", "MontoMN");
                    summaryForm.SplashManager = splashScreenManager1;
                    summaryForm.DetailTable = dt_grid;
                    summaryForm.DtPrin = distinctValues;
                    // Blocks until the summary dialog closes. The dialog is disposed afterwards,
                    // and only then are the wait form and the flag reset.
                    summaryForm.ShowDialog();
                    summaryForm.Dispose();
                    if (splashScreenManager1.IsSplashFormVisible == true)
                    {
                        splashScreenManager1.CloseWaitForm();
                        Cursor = Cursors.Default;
                    }
                    this.bEnableEvents = true;
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                if (splashScreenManager1.IsSplashFormVisible == true)
                {
                    splashScreenManager1.CloseWaitForm();
                    Cursor = Cursors.Default;
                }
                this.bEnableEvents = true;
                Cursor = Cursors.Default;
                MessageBox.Show(ex.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Collects the distinct error entries of the child rows under the group row at
        /// currentRowHandle and returns them as an HTML bullet list, or an empty string when none
        /// qualify.
        /// </summary>
        public string GetErroresComplemento(string DoctoPago39, int childCount, int currentRowHandle)
        {
            string EstatusP = string.Empty;
            string Notificar = string.Empty;
            string DoctoPago39Aux = string.Empty;
            string errores = string.Empty;
            string messageErrores = string.Empty;
            int cont = 0;
            StringBuilder strErrores = new StringBuilder();
            ArrayList al = new ArrayList();
            CLS_Errores_Paper_BAL Errores = new CLS_Errores_Paper_BAL();
            // Entries equal to the catalog error under this code, formatted as
            // "Descripcion(Motivo)", are left out of the result.
            CLS_Errores_Paper_Info EInfo = Errores.GetEntityObject("013");
            string EErrores = string.Format("{0}({1})", EInfo.Descripcion, EInfo.Motivo);

            // al holds one child row at a time: each pass appends a row, the inner loop reads it,
            // and RemoveAt(0) drops it again, so every child is checked once.
            for (int i = 0; i <= childCount - 1; i++)
            {
                int childRowHandle = ReporteComparativogridView.GetChildRowHandle(currentRowHandle, i);
                al.Add(ReporteComparativogridView.GetRow(childRowHandle));

                for (int j = 0; j < al.Count; j++)
                {
                    DataRow row = (al[j] as System.Data.DataRowView).Row;


                    EstatusP = row["StatusP"].ToString();
                    Notificar = row["Notificar"].ToString();
                    DoctoPago39Aux = row["DoctodePago39"].ToString();
                    errores = row["Errores"].ToString();

                    //Notificar Los pagos Rechazados y los Válidos con Errores
                    if ((DoctoPago39Aux == DoctoPago39 && EstatusP == "R" && Notificar == "True") || (EstatusP == "V" && Notificar == "True" && !string.IsNullOrEmpty(errores) && errores != EErrores))
                    {
                        if (errores.Contains(";"))
                        {
                            char[] delimiterChars = { ';' };
                            // "A;B;" splits into "A", "B" and "". The empty piece is never added,
                            // because splitting the collected string always yields an empty last
                            // element, so Contains finds it.
                            string[] arrayErrores = errores.Split(delimiterChars);
                            for (int k = 0; k < arrayErrores.Length; k++)
                            {
                                if (arrayErrores[k] != EErrores)
                                {
                                    // Duplicates are found by whole entry, so with "Fecha(x)"
                                    // collected, "Fecha" is still added.
                                    if (!messageErrores.Split(';').Contains(arrayErrores[k]))
                                    {
                                        messageErrores = messageErrores + arrayErrores[k] + ";";
                                    }

                                }
                            }
                        }
                        else
                        {
                            if (errores != EErrores)
                            {
                                if (!messageErrores.Split(';').Contains(errores))
                                {
                                    // Each entry is stored followed by ";". For example, "A" then
                                    // "B" gives "A;B;", and a repeated "A" is skipped.
                                    messageErrores = messageErrores + errores + ";";
                                }

                            }
                        }
                    }
                }
                cont++;

                al.RemoveAt(0);
            }

            if (!string.IsNullOrEmpty(messageErrores))
            {
                // Drops the trailing separator, so "A;B;" becomes "A;B", which then produces one
                // li item per entry.
                messageErrores = messageErrores.Substring(0, messageErrores.Length - 1);
                strErrores.AppendLine("Lista Errores Encontrados: ");
                strErrores.AppendLine("<p></p>");
                strErrores.AppendLine("<ul>");
                if (messageErrores.Contains(";"))
                {
                    char[] delimiterChars = { ';' };
                    string[] arrayErrores = messageErrores.Split(delimiterChars);
                    for (int l = 0; l < arrayErrores.Length; l++)
                    {
                        strErrores.AppendLine(string.Format("<li>{0}", arrayErrores[l]));
                    }
                }
                else
                {
                    strErrores.AppendLine(string.Format("<li>{0}", messageErrores));
                }
                strErrores.AppendLine("</ul>");
            }
            if (string.IsNullOrEmpty(messageErrores))
            {
                return string.Empty;
            }
            return strErrores.ToString();
        }

        private void barButtonItemPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the preview through the grid control, which raises the PrintInitialize handler
            // below to set the page layout.
            gridControl1.ShowPrintPreview();
        }

        private void ReporteComparativogridView_PrintInitialize(object sender, DevExpress.XtraGrid.Views.Base.PrintInitializeEventArgs e)
        {
            // Sets portrait Ledger paper with small side and bottom margins and a larger top
            // margin. Each margin is given in both its integer and float form.
            PrintingSystemBase ps = e.PrintingSystem as PrintingSystemBase;
            ps.PageSettings.Landscape = false;
            ps.PageSettings.BottomMargin = 5;
            ps.PageSettings.BottomMarginF = 5;
            ps.PageSettings.LeftMargin = 5;
            ps.PageSettings.LeftMarginF = 5;
            ps.PageSettings.RightMargin = 5;
            ps.PageSettings.RightMarginF = 5;
            ps.PageSettings.TopMargin = 50;
            ps.PageSettings.TopMarginF = 50;
            ps.PageSettings.PaperKind = PaperKind.Ledger;
        }

        private void barButtonItemExportar2_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Unlike the summary handler, this one does not check bEnableEvents first. It
                // clears the flag without testing it.
                this.bEnableEvents = false;
                Cursor = Cursors.WaitCursor;

                if (splashScreenManager1.IsSplashFormVisible == false)
                {
                    this.splashScreenManager1.ShowWaitForm();
                }
                splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                if (ReporteComparativogridView.RowCount > 0)
                {
                    // Groups are expanded and every row is selected before the copy, so rows
                    // inside collapsed groups also reach the clipboard.
                    ReporteComparativogridView.ExpandAllGroups();
                    ReporteComparativogridView.SelectAll();
                    // The clipboard is cleared first, so the wait below ends only once the new
                    // copy has produced text.
                    Clipboard.Clear();
                    ReporteComparativogridView.CopyToClipboard();
                    CadenaCopiada = Clipboard.GetText(TextDataFormat.Text);
                    // Waits up to five seconds for the clipboard to hold text; a copy that produced
                    // no text goes on to the export after that.
                    for (int espera = 0; espera < 50 && Clipboard.ContainsText() != true; espera++)
                        System.Threading.Thread.Sleep(100);
                    // Only selection and clipboard state are set up here; the export itself, and
                    // how it uses CadenaCopiada, is handled by ExportarExcel.
                    ExportarExcel(ReporteComparativogridView);
                    ReporteComparativogridView.ClearSelection();
                }
                else
                {
                    MessageBox.Show("No hay registros", "Exportar", MessageBoxButtons.OK);
                }
                if (splashScreenManager1.IsSplashFormVisible == true)
                {
                    splashScreenManager1.CloseWaitForm();
                }
                this.bEnableEvents = true;
                Cursor = Cursors.Default;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error al Exportar", MessageBoxButtons.OK);
                if (splashScreenManager1.IsSplashFormVisible == true)
                {
                    splashScreenManager1.CloseWaitForm();
                }
                this.bEnableEvents = true;
                Cursor = Cursors.Default;
            }
            finally
            {
                if (splashScreenManager1.IsSplashFormVisible == true)
                {
                    splashScreenManager1.CloseWaitForm();
                }
                this.bEnableEvents = true;
                Cursor = Cursors.Default;
            }
        }

        private void ExportGridToExcel(string FileName, GridView DataView, GridControl GridC, bool AutoSize)
        {

            string Extension = new FileInfo(FileName).Extension;
            DataView.OptionsPrint.PrintFooter = false;
            DataView.OptionsPrint.UsePrintStyles = false;
            DataView.OptionsPrint.AutoWidth = AutoSize;
            DataView.OptionsPrint.ExpandAllDetails = true;
            DataView.OptionsPrint.ExpandAllGroups = true;
            DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
            // Only the .xls and .xlsx extensions trigger an export. For any other name nothing is
            // written, and the outcome depends only on whether a file already exists at that path.
            switch (Extension)
            {
                case ".xls":
                    GridC.ExportToXls(FileName);
                    break;
                case ".xlsx":
                    GridC.ExportToXlsx(FileName);
                    break;
            }
            if (System.IO.File.Exists(FileName))
            {
                try
                {
                    System.Diagnostics.Process.Start(FileName);
                }
                catch
                {
                    MessageBox.Show("El archivo no se pudo abrir." + Environment.NewLine + Environment.NewLine + "Path: " + FileName, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("El archivo no se pudo guardar." + Environment.NewLine + Environment.NewLine + "Path: " + FileName, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            MessageBox.Show("Exportación Terminada", "Exportación", MessageBoxButtons.OK);
        }

        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The filter offers only .csv files, and a cancelled dialog writes nothing.
            using (var sfd = new SaveFileDialog() { Filter = "Csv(.csv)|*.csv" })
            {
                if (sfd.ShowDialog() != DialogResult.Cancel)
                {
                    // The writer is disposed before the file is checked and opened, so its
                    // contents are flushed and the file is closed by then.
                    using (var writer = new StreamWriter(sfd.FileName))
                    {
                        WriteDataTable(dt_grid, writer, true);
                    }
                    if (System.IO.File.Exists(sfd.FileName))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(sfd.FileName);
                        }
                        catch
                        {
                            MessageBox.Show("El archivo no se pudo abrir." + Environment.NewLine + Environment.NewLine + "Path: " + sfd.FileName, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("El archivo no se pudo guardar." + Environment.NewLine + Environment.NewLine + "Path: " + sfd.FileName, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a DataTable as CSV with every header and field in double quotes, so commas and
        /// line breaks inside values stay inside their field.
        /// </summary>
        public static void WriteDataTable(DataTable sourceTable, TextWriter writer, bool includeHeaders)
        {
            if (includeHeaders)
            {
                IEnumerable<String> headerValues = sourceTable.Columns
                    .OfType<DataColumn>()
                    .Select(column => QuoteValue(column.ColumnName));

                writer.WriteLine(String.Join(",", headerValues));
            }

            IEnumerable<String> items = null;

            foreach (DataRow row in sourceTable.Rows)
            {
                // Null values and DBNull both become an empty quoted field. Other values use their
                // default ToString, so numbers and dates follow the current culture.
                items = row.ItemArray.Select(o => QuoteValue(o?.ToString() ?? String.Empty));
                writer.WriteLine(String.Join(",", items));
            }

            // Flushes but does not close the writer; the caller owns it.
            writer.Flush();
        }

        private static string QuoteValue(string value)
        {
            // Doubles each embedded quote, so He said "hi" becomes "He said ""hi""".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        #region

        /// <summary>
        /// Returns one DataTable per worksheet, in workbook order. The first row of each sheet
        /// gives the column names, and every later row adds one data row.
        /// </summary>
        public DataSet GetExcel(string FileName, string Direccion, string NombreArchivo)
        {
            try
            {
                bool primerReg = true;
                // The autofitted copy is written next to the source file, with Temp prefixed to
                // its name.
                string TempFile = "Temp" + NombreArchivo;
                string path = System.IO.Path.Combine(Direccion, NombreArchivo);
                string DestinoPath = System.IO.Path.Combine(Direccion, TempFile);
                #region "Se Le aplica formato a las filas y columnas para ser importadas de maenra correcta"
                BorderTemp(path, DestinoPath);
                #endregion
                #region "Se empieza a leer el Libro de Trabajo"
                using (XLWorkbook workbook = new XLWorkbook(DestinoPath))
                {
                    int TC = workbook.Worksheets.Count();//Forma segun el libro Closed
                    var contrW = 1;
                    System.Data.DataSet ds = new System.Data.DataSet();
                    for (var i = 1; i <= TC; i++)
                    {
                        var worksheet = workbook.Worksheet(i);

                        System.Data.DataTable dt = new System.Data.DataTable();
                        primerReg = true;

                        foreach (var row in worksheet.Rows())
                        {
                            contrW = contrW + 1;
                            if (contrW == 20)
                            {
                                contrW = 12;
                            }
                            if (primerReg)
                            {

                                foreach (var cell in row.Cells())
                                {
                                    // Column names come from the header cell values, so two
                                    // identical header texts make Columns.Add throw.
                                    dt.Columns.Add(cell.Value.ToString());
                                }
                                primerReg = false;
                            }
                            else
                            {
                                // Adds an empty row and then fills its cells by index, always in
                                // the last row of the table.
                                dt.Rows.Add();
                                int col = 0;
                                // Cells are matched to columns by position, blank ones included,
                                // up to the header row's last column.
                                foreach (var cell in row.Cells(1, dt.Columns.Count))
                                {
                                    if (System.IO.File.Exists(DestinoPath))
                                    {
                                        System.IO.File.Delete(DestinoPath);
                                    }
                                    // Formula cells keep their computed Value object, while other
                                    // cells are stored as text.
                                    if (cell.HasFormula == true)
                                    {
                                        dt.Rows[dt.Rows.Count - 1][col] = cell.Value;
                                    }
                                    else
                                    {
                                        dt.Rows[dt.Rows.Count - 1][col] = cell.Value.ToString();
                                    }
                                    col += 1;

                                }
                            }
                        }
                        ds.Tables.Add(dt);
                    }
                    return ds;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Read or open failures are written to the console and rethrown with a prefix
                // naming the method.
                string ErrorString = string.Format("CLS_Excel.GetExcelDataXLSX: {0}", ex.Message);
                Console.WriteLine(ErrorString);
                throw new Exception(ErrorString);
            }
        }

        /// <summary>
        /// Uses Excel automation, so Excel must be installed. The source opens read-only, and
        /// columns are autofitted on its active sheet only. The result is saved under FileDestino,
        /// leaving the original unchanged.
        /// </summary>
        public void BorderTemp(string FileName, string FileDestino)
        {
            var excelApp = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                Microsoft.Office.Interop.Excel.Workbook workbook = excelApp.Workbooks.Open(FileName, 0, true, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                ((Microsoft.Office.Interop.Excel.Worksheet)workbook.ActiveSheet).Columns.AutoFit();
                workbook.SaveAs(FileDestino);
            }
            finally
            {
                // Quit is called even when opening or saving fails, but the COM objects are not
                // released here, so the Excel process may stay alive after this returns.
                excelApp.Workbooks.Close();
                excelApp.Quit();
            }
        }
        #endregion

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components; it is disposed only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
