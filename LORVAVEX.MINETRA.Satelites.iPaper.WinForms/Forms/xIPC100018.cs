/*
 * Reads the first worksheet of a chosen .xlsx workbook and saves each data row as a supplier or as
 * a contact, depending on which ribbon button was pressed. Columns are found by the header text in
 * row 1, not by position. Every processed row, and a workbook that fails to open, adds one line to
 * DtResultado, which the grid shows. A bad row does not stop the rest: its exception becomes that
 * row's error message.
 */
using ClosedXML.Excel;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Importa proveedores (PProveedor) o contactos (PContacto) de la primera hoja de un .xlsx; la primera
    /// fila trae los nombres de las columnas: Vendor, TaxNumber1, Name, Email, CompanyCode, PC para
    /// proveedores; Nombre, Puesto, Email, NivelDeEscalacion, CompanyCode, PC para contactos.
    /// </summary>
    public partial class xIPC100018 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Result log shown in gridControl1, holding for each worksheet row its number, whether it
        /// was saved, and the error text if it was not. The constructor adds the columns, so they
        /// exist before Load binds the grid.
        /// </summary>
        private DataTable DtResultado = new DataTable();
        public xIPC100018()
        {
            InitializeComponent();
            DtResultado.Columns.Add("Fila", typeof(int));
            DtResultado.Columns.Add("Importado", typeof(bool));
            DtResultado.Columns.Add("Error");
        }
        #endregion
        #region Form Events
        private void xIPC100018_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            gridControl1.DataSource = DtResultado;
        }
        private void barButtonItemProveedores_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Importar(true);
        }
        private void barButtonItemContactos_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Importar(false);
        }
        #endregion
        #region Metodos
        private void Importar(bool Proveedores)
        {
            using (OpenFileDialog Openfile = new OpenFileDialog { Filter = "EXCEL|*.xlsx" })
            {
                if (Openfile.ShowDialog() == DialogResult.OK)
                    ImportarArchivo(Openfile.FileName, Proveedores);
            }
        }
        private void ImportarArchivo(string Archivo, bool Proveedores)
        {
            // Clear removes only the rows, so each import starts with an empty log and keeps the
            // three columns.
            DtResultado.Clear();
            XLWorkbook workBook;
            try { workBook = new XLWorkbook(Archivo); }
            catch (Exception ex)
            {
                // Row number 0 marks a workbook that could not be opened, and no worksheet row is
                // read.
                DtResultado.Rows.Add(0, false, ex.Message);
                return;
            }
            using (workBook)
            {
                IXLWorksheet workSheet = workBook.Worksheet(1);
                // Maps header text to column number: "Vendor" in column C gives Vendor → 3. Header
                // texts must be distinct, because ToDictionary throws on a repeated key.
                Dictionary<string, int> Columnas = workSheet.Row(1).CellsUsed().ToDictionary(c => c.Value.ToString(), c => c.Address.ColumnNumber);
                foreach (IXLRow row in workSheet.RowsUsed().Where(r => r.RowNumber() > 1))
                {
                    // Looks up this row's cell by header name. A missing header throws, so every
                    // data row is logged as failed with "Falta la columna ...".
                    Func<string, string> Valor = Columna => Columnas.ContainsKey(Columna) ? row.Cell(Columnas[Columna]).Value.ToString() : throw new Exception("Falta la columna " + Columna);
                    try
                    {
                        if (Proveedores)
                        {
                            CLS_PProveedores_BAL ProvBAL = new CLS_PProveedores_BAL();
                            if (Valor("Vendor").Trim().Length == 0)
                                throw new Exception("El Vendor está vacío");
                            // An existing Vendor is not overwritten. The row is logged as, for
                            // example, (5, false, "El proveedor ya existe").
                            if (ProvBAL.GetEntityObject(Valor("Vendor")) != null)
                                throw new Exception("El proveedor ya existe");
                            ProvBAL.Save(new CLS_PProveedores_Info { Vendor = Valor("Vendor"), TaxNumber1 = Valor("TaxNumber1"), Name = Valor("Name"), Email = Valor("Email"), CompanyCode = Valor("CompanyCode"), PC = Valor("PC") });
                        }
                        else
                        {
                            // Contacts get no empty or duplicate check. A NivelDeEscalacion that
                            // Convert.ToInt32 cannot parse throws, and the catch below logs it.
                            new CLS_PDirectorio_BAL().Save(new CLS_PDirectorio_Info { Nombre = Valor("Nombre"), Puesto = Valor("Puesto"), Email = Valor("Email"), NivelDeEscalacion = Convert.ToInt32(Valor("NivelDeEscalacion")), CompanyCode = Valor("CompanyCode"), PC = Valor("PC") });
                        }
                        DtResultado.Rows.Add(row.RowNumber(), true, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        DtResultado.Rows.Add(row.RowNumber(), false, ex.Message);
                    }
                }
            }
        }
        #endregion
    }
}
