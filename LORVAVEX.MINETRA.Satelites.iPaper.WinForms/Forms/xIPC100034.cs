/*
 * Lists suppliers excluded from error validation and lets the user add or remove them. Adding is
 * handed to the xIPC100037 dialog, which receives this form's exclusion type before it opens.
 * Removing deletes the ticked grid rows by NUM_DOC through CLS_ExcluirProveedoresAndErroresBAL.
 * Both actions end with CargarProveedores, so the grid shows the stored list.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using System;
using System.Data;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Proveedores excluidos de la validación de errores (TipoExclusion ExcluirProveedor).
    /// </summary>
    public partial class xIPC100034 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Stays null until Load runs, which is why the delete handler checks it for null.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;
        /// <summary>
        /// The ExcluirProveedor enum name as text. It is passed to the dialog so that its saved
        /// record carries this type instead of the dialog's default.
        /// </summary>
        private readonly string TipoExclusion = CLS_ExcluirProveedoresAndErrores_Info.TipoExclusionPaper.ExcluirProveedor.ToString();
        public xIPC100034()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100034_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarProveedores();
            TempGridCheckMarkSelection = new GridCheckBoxRowSelector(gridView1);
        }
        private void barButtonItemAgregar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            xIPC100037 ProveedoresExcluidos = new xIPC100037();
            ProveedoresExcluidos.TipoExclusion = TipoExclusion;
            // Modal. The grid reloads once the dialog closes, whether or not a supplier was saved.
            ProveedoresExcluidos.ShowDialog();
            CargarProveedores();
        }
        private void barButtonItemEliminar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (TempGridCheckMarkSelection == null || TempGridCheckMarkSelection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado ningun Registro", "Eliminar", MessageBoxButtons.OK);
                return;
            }
            if (MessageBox.Show("¿Desea Eliminar el Registro?", "Eliminar", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CLS_ExcluirProveedoresAndErroresBAL ExContBal = new CLS_ExcluirProveedoresAndErroresBAL();
                for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                {
                    // Deletes by the row's NUM_DOC only; unlike the add path, no user login is
                    // passed.
                    ExContBal.Delete(Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"]));
                }
                // Cleared before reloading because the reload binds a new data source that the old
                // selection does not belong to.
                TempGridCheckMarkSelection.ClearSelection();
                CargarProveedores();
            }
        }
        #endregion
        #region Metodos
        private void CargarProveedores()
        {
            // Binds whatever GetExclusionErrores returns; this call takes no exclusion type.
            gridControl1.DataSource = new CLS_ExcluirProveedoresAndErroresBAL().GetExclusionErrores();
        }
        #endregion
    }
}
