using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Data;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Comparativo de pagos de SAP contra complementos de pago del SAT (resultado de SP_Aud_PaperComparativo02),
    /// agrupado por Definicion.
    /// </summary>
    public partial class ComparativeReportForm : eBookGeneralRibbonForm
    {
        #region Constructors
        private DataTable dt_grid;
        private DataTable dt_Errores = new DataTable();
        private DataTable dt_Aux;
        private string CadenaCopiada;
        public ComparativeReportForm(DataTable Datos)
        {
            InitializeComponent();
            dt_grid = Datos;
        }
        #endregion
        #region Form Events
        private void ComparativeReportForm_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            gridControl1.DataSource = dt_grid;
            ReporteComparativogridView.Columns["Definicion"].GroupIndex = 0;
            ReporteComparativogridView.ExpandAllGroups();
        }
        #endregion
        #region Metodos
        private void ExportarExcel2(GridView Vista)
        {
            using (var sfd = new SaveFileDialog() { Filter = "Excel(.xlsx)|*.xlsx" })
            {
                if (sfd.ShowDialog() != DialogResult.Cancel)
                    ExportToExceltoPdf2(sfd.FileName, Vista, gridControl1, true);
            }
        }
        #endregion
    }
}
