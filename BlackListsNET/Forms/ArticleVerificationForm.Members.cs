/*
 * Holds the verification form's option parameters and working state, and the handlers that act on
 * them. Verification is started only from the typed RFC text. A status change first picks the
 * checkbox selector of the tab in view, asks the user through CLS_GridHelper.AskEstatus, and only
 * on a non-null answer passes the selection to the business layer. After a status update all four
 * grids are refreshed and every selection is cleared, and mail is sent through a temporary general
 * form that gets this form's data.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using BlackListsNET.Classes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.Controls;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace BlackListsNET.Forms
{
    public partial class ArticleVerificationForm
    {
        #region Parametros de la opcion

        public ArticleType CurrentArticle;
        public VerificationType TipoVerificacion;
        /// <summary>
        /// Copied to the temporary general form when mail is sent, as CurrentArticle is passed to
        /// its SendMailArticle.
        /// </summary>
        public OriginVerification OriginVer;

        #endregion

        #region Variables

        private CLS_VerificationLNBL VerificationBAL;
        private DataTable _dtEstatus;
        private BarButtonItem ButtonTEMP;
        /// <summary>
        /// One checkbox selector per grid tab; SelectedTabSelection picks the one that belongs to
        /// the tab in view.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelectionIndividual, TempGridCheckMarkSelectionDOFIndividual, TempGridCheckMarkSelectionNOTIndividual, TempGridCheckMarkSelectionGeneral;
        private CTRL_LoadingSplash splash;
        private bool verificar, Acuse, Inicio;
        private int IdBitacora;
        private DataTable DTIndividual, DtDOF, DtNot, DtResumen;

        #endregion

        public ArticleVerificationForm()
        {
            InitializeComponent();
        }

        #region Metodos

        // Verifies the RFCs typed in the box; with none typed there is nothing to verify.
        private void StartVerify()
        {
            // Text made only of spaces or line breaks counts as empty, so nothing is sent to the
            // business layer.
            if (string.IsNullOrWhiteSpace(textBoxRfcs.Text))
            {
                MessageBox.Show("No se han capturado RFCs para verificar.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            verificar = true;
            VerificationBAL.Verificar(textBoxRfcs.Text);
        }

        private CLS_LorvavexProcess_Info GetProcess()
        {
            // Name is the form's designer name, so the process is identified by the form rather
            // than by its caption.
            return new CLS_LorvavexProcess_Info { ProcessName = Name, Usuario = gUsuario.Login };
        }

        private void CreateColumn(GridView view, DataTable dt) { CLS_GridHelper.CreateColumn(view, dt); }
        private void CreateRule(GridView view) { CLS_GridHelper.CreateRule(view); }
        private void CreateImageColumnIndividual() { CLS_GridHelper.CreateImageColumn(gridViewIndividual); }
        private void CreateImageColumnDOFIndividual() { CLS_GridHelper.CreateImageColumn(gridViewDOF); }
        private void CreateImageColumnNOTIndividual() { CLS_GridHelper.CreateImageColumn(gridViewNotificaciones); }
        private void CreateImageColumnGeneral() { CLS_GridHelper.CreateImageColumn(gridViewResumen); }

        private GridCheckBoxRowSelector SelectedTabSelection()
        {
            // A tab that is not DOF, Notificaciones or Resumen falls through to the SAT selector,
            // so the SAT tab needs no test of its own.
            return xtraTabControl.SelectedTabPage == xtraTabPageDOF ? TempGridCheckMarkSelectionDOFIndividual
                 : xtraTabControl.SelectedTabPage == xtraTabPageNot ? TempGridCheckMarkSelectionNOTIndividual
                 : xtraTabControl.SelectedTabPage == xtraTabPageResumen ? TempGridCheckMarkSelectionGeneral : TempGridCheckMarkSelectionIndividual;
        }

        // Status of the checked records.
        private void ButtonEstatus_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridCheckBoxRowSelector selection = SelectedTabSelection();
            // A null result means nothing was checked or the user said no; an empty string is a
            // real answer that removes the status.
            string estatus = CLS_GridHelper.AskEstatus(e, selection);
            if (estatus != null)
                VerificationBAL.CambiarEstatusInvestigacion(selection, estatus);
        }

        // General status of the checked RFCs.
        private void ButtonEstatusG_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridCheckBoxRowSelector selection = SelectedTabSelection();
            string estatus = CLS_GridHelper.AskEstatus(e, selection);
            if (estatus != null)
                VerificationBAL.CambiarEstatusInvestigacionGeneral(selection, estatus);
        }

        // The verification changed a status: the grids show it and the checks are cleared.
        private void UpdateEstatusGeneral69B(string estatus)
        {
            // All four grids are refreshed, not only the one in view, because the same RFC can
            // appear in more than one tab.
            gridControlIndividual.RefreshDataSource();
            gridControlDOF.RefreshDataSource();
            gridControlNotificaciones.RefreshDataSource();
            gridControlResumen.RefreshDataSource();
            // The checks are cleared after the refresh, so the next status change starts with no
            // rows checked in any tab.
            TempGridCheckMarkSelectionIndividual.ClearSelection();
            TempGridCheckMarkSelectionDOFIndividual.ClearSelection();
            TempGridCheckMarkSelectionNOTIndividual.ClearSelection();
            TempGridCheckMarkSelectionGeneral.ClearSelection();
        }

        // The mail of the general form, with this form's results.
        private void bbEnviarMail_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The general form is never shown; it is built only to send the mail and is disposed
            // when the using block ends.
            using (var general = new BlackListRibbonForm { OriginVer = OriginVer })
            {
                // Its summary grid gets this form's data source, so the mail is built from the
                // rows shown here.
                general.gridControlResumen.DataSource = gridControlResumen.DataSource;
                general.SendMailArticle(IdBitacora, CurrentArticle, DTIndividual, "", "", DtDOF, DtNot, DtResumen);
            }
        }

        #endregion
    }
}
