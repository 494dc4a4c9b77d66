/*
 * Shows the stored supplier exclusions in a grid and lets the user add, delete or bulk-import
 * them. The Load handler fills the grid through CargarProveedores and then attaches a checkbox row
 * selector; each handler that changes data, except the Excel import's failure path, calls
 * CargarProveedores again so the grid matches the store. One import takes suppliers from
 * CLS_PProveedores_BAL.GetProveedoresE. The other reads a user-chosen .xlsx through GetExcel,
 * which first has Excel, through interop, write a bordered copy via BorderTemp and then reads that
 * copy with ClosedXML. Both imports save only rows that ValidarProveedorExcluido reports as 0,
 * show a wait form meanwhile, and use the inherited bEnableEvents flag to keep a second run from
 * starting.
 */
using ClosedXML.Excel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Microsoft.Win32.TaskScheduler;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Properties;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    public partial class xIPC100036 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Table last returned by GetExclusionProveedor and bound to the grid; CargarProveedores
        /// replaces it on every reload.
        /// </summary>
        private DataTable DtProveedores;
        DataTable DtProvTEMP;
        /// <summary>
        /// Stays null until the Load handler creates it over gridView1, which is why the delete
        /// handler checks for null.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;
        /// <summary>
        /// First table read from the chosen workbook; its column names come from that sheet's first
        /// row.
        /// </summary>
        DataTable DtProv;
        public xIPC100036()
        {
            // Builds the grid, the ribbon buttons and the wait form, and hooks up the Load and
            // click handlers.
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100036_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            // The grid is bound before the row selector is created over gridView1.
            CargarProveedores();
            TempGridCheckMarkSelection = new GridCheckBoxRowSelector(gridView1);
        }
        private void barButtonItemAgregar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // ShowDialog blocks, so the reload below runs only after the add form closes, whether
            // or not anything was saved there.
            xIPC100037 ProveedoresExcluidos = new xIPC100037();
            ProveedoresExcluidos.ShowDialog();
            CargarProveedores();
        }
        private void barButtonItemImportar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The whole import runs only on Yes; any other answer just shows the cancellation
                // message.
                if (MessageBox.Show("¿Desea Iniciar el proceco de importacion?","Importar",MessageBoxButtons.YesNo)==DialogResult.Yes)
                {
                    // When bEnableEvents is already false, the click does nothing and shows no
                    // message.
                    if (bEnableEvents)
                    {
                        bEnableEvents = false;
                        Cursor = Cursors.WaitCursor;
                        if (!splashScreenManager1.IsSplashFormVisible)
                        {
                            splashScreenManager1.ShowWaitForm();
                        }
                        // Lets the wait form paint before the loop below runs on the UI thread.
                        Application.DoEvents();
                        CLS_ExcluirProveedoresAndErroresBAL ExProvBAL = new CLS_ExcluirProveedoresAndErroresBAL();
                        CLS_ExcluirProveedoresAndErrores_Info ExProvInfo = new CLS_ExcluirProveedoresAndErrores_Info();
                        CLS_PProveedores_BAL ProvBAL = new CLS_PProveedores_BAL();
                        // Source rows must have the columns TaxNumber1, Vendor and Name, which the
                        // loop reads by name.
                        DtProvTEMP = ProvBAL.GetProveedoresE();
                        int NumProv = 0;
                        splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                        foreach (DataRow Row in DtProvTEMP.Rows)
                        {
                            splashScreenManager1.SetWaitFormDescription("Importando Proveedores...");
                            // A new info object for each row, so no field carries over from the
                            // previous supplier.
                            ExProvInfo = new CLS_ExcluirProveedoresAndErrores_Info();
                            // A row is saved only when the check returns 0 for its tax number and
                            // vendor number; rows with any other result are neither saved nor
                            // counted. For example, with 5 source rows of which 2 return nonzero,
                            // 3 rows are saved and the message reports 3.
                            if (ExProvBAL.ValidarProveedorExcluido(Row["TaxNumber1"].ToString(), Row["Vendor"].ToString()) == 0)
                            {
                                NumProv++;
                                ExProvInfo.NumProveedor = Row["Vendor"].ToString();
                                ExProvInfo.RFCProveedor = Row["TaxNumber1"].ToString();
                                ExProvInfo.Proveedor = Row["Name"].ToString();
                                ExProvInfo.MotivoExclusion = "Importar Proveedores que incian con (E)";
                                ExProvInfo.TipoExclusion = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor.ToString();
                                ExProvBAL.Save(ExProvInfo);
                            }
                        }
                        // The wait form is closed and the flag restored before the result
                        // messages, so the dialogs are not hidden behind it.
                        if (splashScreenManager1.IsSplashFormVisible)
                        {
                            splashScreenManager1.CloseWaitForm();
                            Cursor = Cursors.Default;
                        }
                        bEnableEvents = true;
                        Cursor = Cursors.Default;
                        if (NumProv == 0)
                        {
                            MessageBox.Show("No se encontraron Nuevos"+Environment.NewLine+" Proveedores que Inicien con (E)", "Guardar", MessageBoxButtons.OK);
                        }
                        else
                        {
                            MessageBox.Show("Se encontraron " + NumProv + " Proveedores", "Guardar", MessageBoxButtons.OK);
                        }
                        CargarProveedores();
                    }
                }
                else
                {
                    MessageBox.Show("Importacion Cancelada", "Importar", MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // On any failure the wait form is closed and the flag reset so the button works
                // again; the reload shows any rows saved before the error.
                if (splashScreenManager1.IsSplashFormVisible)
                {
                    splashScreenManager1.CloseWaitForm();
                    Cursor = Cursors.Default;
                }
                bEnableEvents = true;
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Importar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CargarProveedores();
            }
        }
        private void barButtonItemELiminar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CLS_ExcluirProveedoresAndErroresBAL ExContBal = new CLS_ExcluirProveedoresAndErroresBAL();
            // Needs the selector to exist and at least one checked row; otherwise only the
            // no-selection message appears.
            if (TempGridCheckMarkSelection != null && TempGridCheckMarkSelection.SelectedCount > 0)
            {
                if (MessageBox.Show("¿Desea Eliminar el Registro?", "Eliminar", MessageBoxButtons.YesNo)==DialogResult.Yes)
                {
                    // Each checked row comes back as a DataRowView because the grid is bound to a
                    // DataTable; its NUM_DOC value, bound to the hidden ID column, is converted to
                    // int and passed to Delete. A value that does not convert throws out of this
                    // handler, which has no try block.
                    for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                        {
                            int Num_Doc = Convert.ToInt32(((System.Data.DataRowView)(TempGridCheckMarkSelection.GetSelectedRow(i))).Row["NUM_DOC"].ToString());
                            ExContBal.Delete(Num_Doc);
                        }
                        MessageBox.Show("Registros Eliminados", "Eliminar", MessageBoxButtons.OK);
                        // Checks are cleared before the reload, so no marks remain on rows that
                        // were just deleted.
                        TempGridCheckMarkSelection.ClearSelection();
                        CargarProveedores();
                    
                }
                else
                {
                    MessageBox.Show("Eliminacion Cancelada", "Eliminar", MessageBoxButtons.OK);
                }
                
            }
            else
            {
                MessageBox.Show("No se ha seleccionado ningun Registro", "Eliminar", MessageBoxButtons.OK);
            }
        }
        #endregion
        #region Metodos
        private void CargarProveedores()
        {
            // The grid columns bind by field name to NUM_DOC, RFCProveedor, NumProveedor,
            // Proveedor, MotivoExclusion and Usuario, so the returned table must use those names.
            CLS_ExcluirProveedoresAndErroresBAL ProvBAL = new CLS_ExcluirProveedoresAndErroresBAL();
            DtProveedores = ProvBAL.GetExclusionProveedor();
            gridControl1.DataSource = DtProveedores;
        }
        /// <summary>
        /// Abre el Archivo y Obtiene los datos del Mismo
        /// </summary>
        /// <param name="FileName">Nombre del Archivo a Abrir (Ya con la extension .XLSX)</param>
        /// <param name="Direccion">Ruta de acceso del Archivo</param>
        /// <param name="NombreArchivo">Nombre del Archivo (Ya con la extension .XLSX)</param>
        /// <returns></returns>
        public DataSet GetExcel(string FileName, string Direccion, string NombreArchivo)
        {
            try
            {
                bool InitHeader = true;
                // The copy sits in the same folder with a "Temp" prefix; for example Prov.xlsx
                // gives TempProv.xlsx.
                string NuevoNombre = "Temp" + NombreArchivo;
                string ArchivoOrigen = Path.Combine(Direccion, NombreArchivo);
                string ArchivoTemporal = Path.Combine(Direccion, NuevoNombre);
                // Only the copy written here is read below, so BorderTemp must finish before the
                // workbook is opened.
                BorderTemp(ArchivoOrigen, ArchivoTemporal);
                using (XLWorkbook workBook = new XLWorkbook(ArchivoTemporal))
                {
                    int workSheets = workBook.Worksheets.Count();
                    int Count = 1;
                    DataSet ds = new DataSet();
                    // ClosedXML numbers worksheets from 1, so the loop runs from 1 to the count
                    // inclusive and yields one DataTable per sheet, in sheet order.
                    for (int i = 1; i <= workSheets; i++)
                    {
                        IXLWorksheet workSheet = workBook.Worksheet(i);
                        DataTable dt = new DataTable();
                        // Reset for each sheet so that every sheet's first row becomes that
                        // table's column names.
                        InitHeader = true;
                        foreach (IXLRow row in workSheet.Rows())
                        {
                            Count = Count + 1;
                            if (Count == 20)
                            {
                                Count = 12;
                            }
                            if (InitHeader)
                            {
                                foreach (IXLCell cell in row.Cells())
                                    dt.Columns.Add(cell.Value.ToString());
                                InitHeader = false;
                            }
                            else
                            {
                                // Every later row adds a DataRow and fills it by position: cell 0
                                // goes to column 0, and so on. A row with more cells than the
                                // header has columns throws when the indexer passes the last
                                // column.
                                dt.Rows.Add();
                                int col = 0;
                                foreach (IXLCell cell in row.Cells())
                                {
                                        // A formula cell stores its computed Value object, while
                                        // other cells store the value's text.
                                        if (cell.HasFormula)
                                        {
                                            dt.Rows[dt.Rows.Count - 1][col] = cell.Value;
                                        }
                                        else
                                        {
                                            dt.Rows[dt.Rows.Count - 1][col] = cell.Value.ToString();
                                        }
                                    
                                    col++;
                                }
                            }

                        }
                        ds.Tables.Add(dt);
                    }
                    // Deleted only on the success path; if an exception is raised earlier, the
                    // temporary copy stays in the folder.
                    if(File.Exists(ArchivoTemporal))
                    {
                        File.Delete(ArchivoTemporal);
                    }
                    return ds;
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries this prefix
                // and the original text; the original exception type is not kept.
                string msgErr = string.Format("CLS_Excel.GetExcelDataXLSX: {0}", ex.Message);
                Console.WriteLine(msgErr);
                throw new Exception(msgErr);
            }
        }
        /// <summary>
        /// Crear un nuevo Archivo temporal con bordes paraārea las demās funciones pueden acceder a los datos del Archivo
        /// </summary>
        /// <param name="FileName">Nombre del Archivo Original a Abrir</param>
        /// <param name="FileDestino">Ruta de acceso del Archivo Temporal</param>
        public void BorderTemp(string FileName, string FileDestino)
        {
            // Starts Excel through COM, so Excel must be installed on the machine running this
            // form.
            Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                // The source is opened read-only, and only its active sheet is changed below;
                // SaveAs writes the whole workbook to the destination.
                Microsoft.Office.Interop.Excel.Workbook xlWorkbook = xlApp.Workbooks.Open(FileName, 0, true, 5, "", "", true, global::Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 1, 0);
                Microsoft.Office.Interop.Excel.Worksheet xlWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)xlWorkbook.ActiveSheet;
                Microsoft.Office.Interop.Excel.Range StartROW;
                Microsoft.Office.Interop.Excel.Range EndROW;
                // These counts set how many rows get borders and how wide each bordered row is.
                int iRowCount = xlWorksheet.UsedRange.Rows.Count;
                int iColCount = xlWorksheet.UsedRange.Columns.Count;
                //Es para ocultar Archivo de Excel
                xlApp.Visible = false;

                for (int i = 0; i < iRowCount; i++)
                {
                    // Cells are addressed from row 1, column 1, so row i+1 is bordered from its
                    // first column through column iColCount.
                    StartROW = (Microsoft.Office.Interop.Excel.Range)xlWorksheet.Cells[i + 1, 1];
                    EndROW = (Microsoft.Office.Interop.Excel.Range)xlWorksheet.Cells[i + 1, iColCount];
                    xlWorksheet.Range[StartROW, EndROW].Cells.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }
                // The first row, the one GetExcel later uses as column names, is made bold.
                xlWorksheet.Rows[1, Type.Missing].Font.Bold = 1;
                xlWorksheet.Rows[1, Type.Missing].HorizontalAlignment = 3;
                xlWorksheet.Columns.AutoFit();
                // The result goes to FileDestino, leaving the source file as it was.
                xlWorkbook.SaveAs(FileDestino, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            finally
            {
                // Runs whether opening, formatting or saving succeeded or failed, closing the
                // workbooks and quitting the Excel instance started above.
                xlApp.Workbooks.Close();
                xlApp.Quit();
            }
        }
        #endregion

        private void Imp_Excel_barButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                OpenFileDialog Openfile = new OpenFileDialog();
                // Only .xlsx files are offered, matching what GetExcel and ClosedXML read.
                Openfile.Filter = "EXCEL|*.xlsx";
                if (Openfile.ShowDialog() == DialogResult.OK)
                {
                    if (bEnableEvents)
                    {
                        bEnableEvents = false;
                        Cursor = Cursors.WaitCursor;
                        if (!splashScreenManager1.IsSplashFormVisible)
                        {
                            splashScreenManager1.ShowWaitForm();
                        }
                        Application.DoEvents();
                        string ArchName = Path.GetFileName(Openfile.FileName);
                        string Ruta = Path.GetDirectoryName(Openfile.FileName);
                        // Folder and file name are taken from the chosen path, so the temporary
                        // copy is written beside the original.
                        DataSet ResultadoValidacionExcel = GetExcel(Openfile.FileName, Ruta, ArchName);
                        if (ResultadoValidacionExcel.Tables.Count > 0)
                        {
                            // Only the first sheet is imported; any other sheets read by GetExcel
                            // are ignored.
                            DtProv = ResultadoValidacionExcel.Tables[0];//SELECCIONA LA PRIMERA TABLA DEL EXCEL
                            CLS_ExcluirProveedoresAndErroresBAL ExProvBAL = new CLS_ExcluirProveedoresAndErroresBAL();
                            CLS_ExcluirProveedoresAndErrores_Info ExProvInfo = new CLS_ExcluirProveedoresAndErrores_Info();
                            CLS_PProveedores_BAL ProvBAL = new CLS_PProveedores_BAL();
                            DtProvTEMP = ProvBAL.GetProveedoresE();
                            int NumProv = 0;
                            splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                            foreach (DataRow Row in DtProv.Rows)
                            {
                                splashScreenManager1.SetWaitFormDescription("Importando Proveedores...");
                                ExProvInfo = new CLS_ExcluirProveedoresAndErrores_Info();
                                // The header row must contain "Tax ID", "Vendor" and "Vendor
                                // Name". A missing column makes the row indexer throw, which lands
                                // in the catch below with its generic message.
                                if (ExProvBAL.ValidarProveedorExcluido(Row["Tax ID"].ToString(), Row["Vendor"].ToString()) == 0)
                               {
                                    // Counts only the rows actually saved; rows the check reports
                                    // as nonzero are skipped, as in the other import.
                                    NumProv++;
                                    ExProvInfo.NumProveedor = Row["Vendor"].ToString();
                                    ExProvInfo.RFCProveedor = Row["Tax ID"].ToString();
                                    ExProvInfo.Proveedor = Row["Vendor Name"].ToString();
                                    ExProvInfo.MotivoExclusion = "Importar Proveedores desde Excel";
                                    ExProvInfo.TipoExclusion = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.Proveedor.ToString();
                                    ExProvBAL.Save(ExProvInfo);
                                }
                            }
                            if (splashScreenManager1.IsSplashFormVisible)
                            {
                                splashScreenManager1.CloseWaitForm();
                                Cursor = Cursors.Default;
                            }
                            bEnableEvents = true;
                            Cursor = Cursors.Default;
                            if (NumProv == 0)
                            {
                                MessageBox.Show("No se encontraron Nuevos" + Environment.NewLine + " Proveedores que Inicien con (E)", "Guardar", MessageBoxButtons.OK);
                            }
                            else
                            {
                                MessageBox.Show("Se encontraron " + NumProv + " Proveedores", "Guardar", MessageBoxButtons.OK);
                            }
                            // Reloads the grid so the newly saved exclusions appear.
                            CargarProveedores();
                        }
                        else
                        {
                            MessageBox.Show("No se ha encontrado alguna tabla para procesar", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                Openfile.Dispose();
                return;
            }
            catch
            {
                // The exception is swallowed: the user sees a generic message instead of the
                // detailed text built in GetExcel, and the grid is not reloaded.
                if (splashScreenManager1.IsSplashFormVisible)
                {
                    splashScreenManager1.CloseWaitForm();
                    Cursor = Cursors.Default;
                }
                bEnableEvents = true;
                MessageBox.Show("No ha sido posible cargar el archivo .xlsx", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Runs on every exit, including a cancelled file dialog and a click made while the
                // flag was already false; in that last case it also sets bEnableEvents back to
                // true.
                if (splashScreenManager1.IsSplashFormVisible)
                {
                    splashScreenManager1.CloseWaitForm();
                    Cursor = Cursors.Default;
                }
                bEnableEvents = true;
            }

        }
    }
}
