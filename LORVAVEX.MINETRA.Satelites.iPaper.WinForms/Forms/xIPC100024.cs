/*
 * Shows the log of imported files in the upper grid. The lower grid shows either the details of a
 * checked entry or the result of a search by file name. A GridCheckBoxRowSelector on gridView1
 * holds the checked rows, and Detalles and Eliminar read NUM_DOC from them through NumDoc.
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
    /// Bitácora de los archivos importados con sus líneas de detalle.
    /// </summary>
    public partial class xIPC100024 : eBookGeneralRibbonForm
    {
        #region Constructors
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;
        public xIPC100024()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100024_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarBitacora();
            // Created once, after the first load. The button handlers read this selector, so they
            // depend on Load having run.
            TempGridCheckMarkSelection = new GridCheckBoxRowSelector(gridView1);
        }
        private void barButtonItemConsultar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // An empty file filter reloads the upper log. Otherwise the search result goes to the
            // lower grid and the upper grid is left as it is.
            if (textBoxArchivo.Text.Trim().Length == 0)
                CargarBitacora();
            else
                gridControl2.DataSource = new CLS_BitacoraPaper_BAL().CargarBitacora(textBoxArchivo.Text.Trim());
        }
        private void barButtonItemDetalles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (TempGridCheckMarkSelection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado ningun Registro", "Detalles", MessageBoxButtons.OK);
                return;
            }
            // Only the first checked row's details are loaded, even when several rows are checked.
            gridControl2.DataSource = new CLS_BitacoraPaper_BAL().CargarDetallesBitacora(NumDoc(0));
        }
        private void barButtonItemEliminar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (TempGridCheckMarkSelection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado ningun Registro", "Eliminar", MessageBoxButtons.OK);
                return;
            }
            if (MessageBox.Show("¿Desea Eliminar el Registro?", "Eliminar", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CLS_BitacoraPaper_BAL BitacoraBAL = new CLS_BitacoraPaper_BAL();
                // Each checked row is deleted by its NUM_DOC before the selection is cleared,
                // because NumDoc reads from that selection.
                for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                    BitacoraBAL.Delete(NumDoc(i));
                TempGridCheckMarkSelection.ClearSelection();
                CargarBitacora();
            }
        }
        #endregion
        #region Metodos
        private int NumDoc(int i)
        {
            // The grid is bound to a DataTable, so each checked row arrives as a DataRowView. The
            // callers pass i from 0 to SelectedCount - 1.
            return Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"]);
        }
        /// <summary>
        /// CargarBitacora() trae también los registros eliminados (NUM_DOC negativo): aquí se ocultan.
        /// </summary>
        private void CargarBitacora()
        {
            DataTable DtBitacora = new CLS_BitacoraPaper_BAL().CargarBitacora();
            // The filter keeps NUM_DOC > 0 sorted in descending order, and ToTable copies the
            // result to a new table. For example, 7, -3, 12 shows 12 then 7. A null result leaves
            // the grid empty.
            gridControl1.DataSource = DtBitacora == null ? null : new DataView(DtBitacora, "NUM_DOC > 0", "NUM_DOC DESC", DataViewRowState.CurrentRows).ToTable();
            gridControl2.DataSource = null;
        }
        #endregion
    }
}
