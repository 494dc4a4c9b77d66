/*
 * Binds DtPrin to a pivot with Definicion as rows and Mes as columns, showing a count of
 * DoctodePago39 and a sum of MontoMN. A double click reads the Definicion of the clicked row and
 * filters DetailTable down to it. It then opens a SupplierDetailsForm and hands on the full
 * DetailTable and the splash manager.
 */
using DevExpress.XtraPivotGrid;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Data;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Resumen del comparativo: pagos (DtPrin) por Definicion y Mes; el doble click abre los proveedores de una
    /// Definicion con sus renglones de DetailTable.
    /// </summary>
    public partial class SummaryForm : eBookGeneralRibbonForm
    {
        #region Constructors
        public SummaryForm()
        {
            InitializeComponent();
        }
        public SplashScreenManager SplashManager { get; set; }
        public DataTable DetailTable { get; set; }
        public DataTable DtPrin { get; set; }
        #endregion
        #region Form Events
        private void SummaryForm_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            ResumenpivotGridControl.DataSource = DtPrin;
            if (SplashManager.IsSplashFormVisible)
                SplashManager.CloseWaitForm();
        }
        private void ResumenpivotGridControl_CellDoubleClick(object sender, PivotCellEventArgs e)
        {
            // Cells with no row field, such as the grand total row, are ignored.
            if (e.RowField == null) return;
            string Definicion = ResumenpivotGridControl.GetFieldValue(e.RowField, e.RowIndex).ToString();
            var frm = new SupplierDetailsForm();
            // Quotes are doubled for DataView filter syntax: Sin 'UUID' becomes Definicion='Sin
            // ''UUID'''. ToTable(true, ...) keeps distinct rows over the five listed columns only.
            frm.DtPrin = new DataView(DetailTable, string.Format("Definicion='{0}'", Definicion.Replace("'", "''")), "", DataViewRowState.CurrentRows).ToTable(true, "Mes", "NumeroProveedor", "Nombre", "DoctodePago39", "MontoMN");
            // The unfiltered table is passed on so the next form can look up rows beyond this
            // Definicion's distinct list.
            frm.DetailTable = DetailTable;
            frm.ClaveFiltro = Definicion;
            frm.SplashManager = SplashManager;
            frm.ShowDialog();
        }
        #endregion
    }
}
