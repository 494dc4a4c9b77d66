/*
 * Shows the credit-note records from the BAL in a grid with a check-box column, and lets the user
 * mark the ticked rows as excluded or included. Both ribbon buttons funnel into Marcar with the
 * flag, which sends each ticked row's NUM_DOC, the flag, the Motivo text and the current login to
 * the BAL. Afterwards the ticks are cleared and the grid is reloaded from the BAL.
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
    /// Notas de crédito (TipoDocumento NC) de MaestraSAP: marca las seleccionadas como excluidas de la interfase SAP o
    /// quita la marca; el BAL deja cada cambio en la bitácora de exclusiones de notas de crédito.
    /// </summary>
    public partial class xIPC100039 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// Attached to gridView1 in Load; Marcar reads it, so the buttons rely on Load having run.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelection;
        public xIPC100039()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100039_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarNotasCredito();
            TempGridCheckMarkSelection = new GridCheckBoxRowSelector(gridView1);
        }
        private void barButtonItemExcluir_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Marcar(true);
        }
        private void barButtonItemIncluir_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Marcar(false);
        }
        #endregion
        #region Metodos
        private void Marcar(bool Excluir)
        {
            if (TempGridCheckMarkSelection.SelectedCount == 0)
            {
                MessageBox.Show("No se ha seleccionado ningun Registro", "Notas de Crédito", MessageBoxButtons.OK);
                return;
            }
            CLS_Paper_BAL PaperBAL = new CLS_Paper_BAL();
            // One BAL call per ticked row, all sharing the same Motivo text; gUsuario?.Login
            // passes null when no user is set.
            for (int i = 0; i < TempGridCheckMarkSelection.SelectedCount; i++)
                PaperBAL.ExcluirNotaCredito(Convert.ToInt32(((DataRowView)TempGridCheckMarkSelection.GetSelectedRow(i)).Row["NUM_DOC"]), Excluir, textBoxMotivo.Text, LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login);
            // Clearing before reloading means the fresh list starts with nothing ticked.
            TempGridCheckMarkSelection.ClearSelection();
            CargarNotasCredito();
        }
        private void CargarNotasCredito()
        {
            // Always the same query: two empty strings plus the NotaCredito constant.
            gridControl1.DataSource = new CLS_Paper_BAL().GetRegistrosSAP(string.Empty, string.Empty, CLS_Paper_BAL.NotaCredito);
        }
        #endregion
    }
}
