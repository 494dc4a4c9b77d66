/*
 * Builds the audit report query from the filter controls and shows the rows that
 * SP_Audi_ReportesPaper returns in the grid. Each Consultar click runs the procedure again with
 * the current filter values.
 */
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Collections;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Reporte Buzón Tributario: filtros de SP_Audi_ReportesPaper y su resultado. Una fecha sin marcar o un texto
    /// vacío no filtra.
    /// </summary>
    public partial class xIPC100013 : eBookGeneralRibbonForm
    {
        #region Constructors
        public xIPC100013()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100013_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
        }
        private void barButtonItemConsultar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Hashtable Parametros = new Hashtable();
            // A checked picker sends only its date as yyyy-MM-dd and drops the time. For example,
            // Inicio unchecked and Fin checked gives @FHAINI "" and only an end bound.
            Parametros.Add("@FHAINI", dateTimePickerInicio.Checked ? dateTimePickerInicio.Value.ToString("yyyy-MM-dd") : "");
            Parametros.Add("@FHAFIN", dateTimePickerFin.Checked ? dateTimePickerFin.Value.ToString("yyyy-MM-dd") : "");
            Parametros.Add("@CampoFecha", comboBoxCampoFecha.Text);
            // Text boxes are trimmed, so a box holding only spaces sends an empty string. Combo
            // boxes send their displayed text untrimmed.
            Parametros.Add("@RFCBusqueda", textBoxRFC.Text.Trim());
            Parametros.Add("@UUIDBusqueda", textBoxUUID.Text.Trim());
            Parametros.Add("@NumRegistroBusqueda", textBoxNumRegistro.Text.Trim());
            Parametros.Add("@Tipo", comboBoxTipo.Text);
            Parametros.Add("@Usuario", textBoxUsuario.Text.Trim());
            Parametros.Add("@TIPOUUID", comboBoxTipoUUID.Text);
            Parametros.Add("@TIPOREGBUS", comboBoxTipoRegBus.Text);
            // The returned table replaces the grid's previous data source instead of adding to it.
            gridControl1.DataSource = SqlHelper.GetTableFromStoredProcedure("SP_Audi_ReportesPaper", Parametros, CONFIG.SystemConnectionString, 999);
        }
        #endregion
    }
}
