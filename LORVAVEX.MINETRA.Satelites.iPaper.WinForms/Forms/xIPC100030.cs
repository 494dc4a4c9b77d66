/*
 * Maintains the list of payment documents excluded from the payment-complement report. It shows
 * the current exclusions in a grid, adds one from the two text boxes, and deletes the rows ticked
 * in the grid. Every change goes through a new CLS_ExcluirComplementosPaper_BAL and is followed by
 * CargarExclusiones, so after an add or delete the grid shows the list as stored.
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
    /// Pagos excluidos del reporte de complementos de pagos (ExcluirComplementosPaper); el BAL deja
    /// cada alta y baja en la bitácora de exclusiones.
    /// </summary>
    public partial class xIPC100030 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Tick-box selector over gridView1. It stays null until Load runs, and its selection
        /// refers to rows of whatever data source is bound at that time.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;
        public xIPC100030()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100030_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarExclusiones();
            // Built after the first CargarExclusiones call, so the grid is already bound when the
            // selector is attached.
            TempGridCheckMarkSelection = new GridCheckBoxRowSelector(gridView1);
        }
        private void barButtonItemAgregar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (textBoxDoctoPago.Text.Trim().Length == 0)
            {
                MessageBox.Show("Capture el Documento de Pago", "Agregar", MessageBoxButtons.OK);
                return;
            }
            CLS_ExcluirComplementosPaper_BAL ExcluirBAL = new CLS_ExcluirComplementosPaper_BAL();
            // A nonzero result means the trimmed document number is already excluded, so the add
            // stops before saving.
            if (ExcluirBAL.ValidarPagoExcluido(textBoxDoctoPago.Text.Trim()) != 0)
            {
                MessageBox.Show("El Documento de Pago ya se encuentra excluido", "Agregar", MessageBoxButtons.OK);
                return;
            }
            // The document number is stored trimmed and the reason as typed. Usuario is null when
            // no user is logged in.
            ExcluirBAL.Save(new CLS_ExcluirComplementosPaper_Info { PaymentNumRegistroSAP = textBoxDoctoPago.Text.Trim(), Motivo = textBoxMotivo.Text, Usuario = LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login });
            textBoxDoctoPago.Text = string.Empty;
            textBoxMotivo.Text = string.Empty;
            CargarExclusiones();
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
                CLS_ExcluirComplementosPaper_BAL ExcluirBAL = new CLS_ExcluirComplementosPaper_BAL();
                // Each ticked row is deleted by the NUM_DOC column of the DataRowView behind it,
                // so three ticked rows mean three Delete calls, each with the current login.
                for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                    ExcluirBAL.Delete(Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"]), LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login);
                // Cleared before reloading because the reload binds a new data source, and the old
                // selection would point at rows that are no longer shown.
                TempGridCheckMarkSelection.ClearSelection();
                CargarExclusiones();
            }
        }
        #endregion
        #region Metodos
        private void CargarExclusiones()
        {
            gridControl1.DataSource = new CLS_ExcluirComplementosPaper_BAL().GetExclusiones();
        }
        #endregion
    }
}
