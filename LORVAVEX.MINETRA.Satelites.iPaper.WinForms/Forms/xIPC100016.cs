/*
 * Runs SP_Aud_PaperComparativo02 with the date range, supplier RFC and supplier number from the
 * filter panel. It opens the rows in a modal ComparativeReportForm, or tells the user when none
 * come back.
 */
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Reporte de Complementos de Pagos AP: filtros de SP_Aud_PaperComparativo02; el resultado se abre en
    /// ComparativeReportForm. Una fecha sin marcar o un texto vacío no filtra.
    /// </summary>
    public partial class xIPC100016 : eBookGeneralRibbonForm
    {
        #region Constructors
        public xIPC100016()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100016_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
        }
        private void barButtonItemConsultar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Hashtable Parametros = new Hashtable();
            // A checked picker sends only its date part as yyyy-MM-dd, so the picker's time is
            // ignored.
            Parametros.Add("@FHAINI", dateTimePickerInicio.Checked ? dateTimePickerInicio.Value.ToString("yyyy-MM-dd") : "");
            Parametros.Add("@FHAFIN", dateTimePickerFin.Checked ? dateTimePickerFin.Value.ToString("yyyy-MM-dd") : "");
            // Both text filters are trimmed, so a box holding only spaces sends an empty string.
            Parametros.Add("@RFCBusqueda", textBoxRFC.Text.Trim());
            Parametros.Add("@NumProveedor", textBoxNumProveedor.Text.Trim());
            DataTable Datos = SqlHelper.GetTableFromStoredProcedure("SP_Aud_PaperComparativo02", Parametros, CONFIG.SystemConnectionString, 999);
            // An empty result stops here, so the report form only opens with at least one row.
            if (Datos.Rows.Count == 0)
            {
                MessageBox.Show("No hay registros", "Consultar", MessageBoxButtons.OK);
                return;
            }
            // ShowDialog blocks this form until the report is closed.
            new ComparativeReportForm(Datos).ShowDialog();
        }
        #endregion
    }
}
