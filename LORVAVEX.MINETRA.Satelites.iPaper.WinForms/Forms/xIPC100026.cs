/*
 * Lists records filtered by the RFC and payment document typed in the panel, and deletes the
 * checked ones through CLS_Paper_BAL. The filter boxes are read each time CargarRegistros runs.
 * Consultar applies any new text, and a reload after deletion keeps the current filter.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using System;
using System.Data;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Lista los registros de MaestraSAP del RFC y documento de pago capturados (vacío: todos) y elimina los marcados.
    /// </summary>
    public partial class xIPC100026 : eBookGeneralRibbonForm
    {
        #region Constructors
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;
        public xIPC100026()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100026_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarRegistros();
            // Created once on gridView1 after the first load. Both button handlers read this
            // selector.
            TempGridCheckMarkSelection = new GridCheckBoxRowSelector(gridView1);
        }
        private void barButtonItemConsultar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Checks are cleared before reloading, so rows from the old result cannot stay marked
            // for deletion.
            TempGridCheckMarkSelection.ClearSelection();
            CargarRegistros();
        }
        private void barButtonItemEliminar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (TempGridCheckMarkSelection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado ningun Registro", "Eliminar", MessageBoxButtons.OK);
                return;
            }
            if (MessageBox.Show("¿Desea Eliminar los Registros?", "Eliminar", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CLS_Paper_BAL PaperBAL = new CLS_Paper_BAL();
                // Each checked row's NUM_DOC is deleted one at a time, read from the selection
                // before it is cleared.
                for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                    PaperBAL.Delete(Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"]));
                TempGridCheckMarkSelection.ClearSelection();
                CargarRegistros();
            }
        }
        #endregion
        #region Metodos
        private void CargarRegistros()
        {
            // The filter texts are passed trimmed, and an empty box returns all records for that
            // field. The third argument is always empty here.
            gridControl1.DataSource = new CLS_Paper_BAL().GetRegistrosSAP(textBoxRFC.Text.Trim(), textBoxDoctoPago.Text.Trim(), string.Empty);
        }
        #endregion
    }
}
