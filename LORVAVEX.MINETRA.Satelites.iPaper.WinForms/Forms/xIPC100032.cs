/*
 * Lets the user edit SAP interface records directly in the grid. CargarRegistros fetches a table
 * filtered by RFC and payment document and binds it. Guardar sends each edited row to
 * CLS_Paper_BAL.ModificarRegistro with the current login, then reloads.
 */
using LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer.Controller;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.EntityObjects.Catalogos;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.Data;
using System.Windows.Forms;
namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Modifica registros de MaestraSAP en la rejilla; el BAL deja cada campo cambiado en la bitácora de modificaciones.
    /// </summary>
    public partial class xIPC100032 : eBookGeneralRibbonForm
    {
        #region Constructors
        /// <summary>
        /// The bound table, kept so Guardar can read each row's RowState. It is replaced on every
        /// load.
        /// </summary>
        private DataTable DtRegistros;
        public xIPC100032()
        {
            InitializeComponent();
        }
        #endregion
        #region Form Events
        private void xIPC100032_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = Name;
            CargarRegistros();
        }
        private void barButtonItemConsultar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CargarRegistros();
        }
        private void barButtonItemGuardar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Commits the cell still being edited to the table; without this, the last edit might
            // not be in the row when its state is checked.
            gridView1.PostEditor();
            CLS_Paper_BAL PaperBAL = new CLS_Paper_BAL();
            int Cambios = 0;
            foreach (DataRow Row in DtRegistros.Rows)
            {
                // Only edited rows are sent. If two rows were changed, in any number of cells,
                // Cambios ends at 2 and the message reads "Se modificaron 2 registros".
                if (Row.RowState == DataRowState.Modified)
                {
                    PaperBAL.ModificarRegistro(CLS_LibroPaper_DAL.GetEntityObject<CLS_Paper_Info>(Row), LORVAVEX.PROCNASA.GLOBAL.gUsuario?.Login);
                    Cambios++;
                }
            }
            MessageBox.Show(string.Format("Se modificaron {0} registros", Cambios), "Guardar", MessageBoxButtons.OK);
            // Rebinds from the BAL, so the grid shows the records as they stand after the save.
            CargarRegistros();
        }
        #endregion
        #region Metodos
        private void CargarRegistros()
        {
            // Empty filter boxes are passed as empty strings, and the third argument is always
            // empty here.
            DtRegistros = new CLS_Paper_BAL().GetRegistrosSAP(textBoxRFC.Text.Trim(), textBoxDoctoPago.Text.Trim(), string.Empty);
            gridControl1.DataSource = DtRegistros;
        }
        #endregion
    }
}
