/*
 * Holds the verification form's state and the handlers built on it. Grid columns, rules and image
 * columns come from CLS_GridHelper. A status change starts from the checked rows of the visible
 * tab and goes to VerificationBAL. When a status changes, every grid is refreshed and every check
 * is cleared. The mail button sends the tables kept in the fields.
 */
using System.Data;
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
    public partial class BlackListRibbonForm
    {
        #region Parametros de la opcion

        /// <summary>
        /// These are public so the code that opens the form can set them; CurrentArticle is the
        /// article passed along when the mail is sent.
        /// </summary>
        public ArticleType CurrentArticle;
        public VerificationType TipoVerificacion;
        public OriginVerification OriginVer;

        #endregion

        #region Variables

        private CLS_VerificationLNBL VerificationBAL;
        private DataTable _dtEstatus;
        private BarButtonItem ButtonTEMP;
        /// <summary>
        /// There is one check-box selector per grid: SAT, DOF, Notificaciones and Resumen. The
        /// status button reads one of the first three, and a status update clears all four.
        /// </summary>
        private GridCheckBoxRowSelector TempGridCheckMarkSelectionSATGeneral, TempGridCheckMarkSelectionDOFGeneral, TempGridCheckMarkSelectionNOTGeneral, TempGridCheckMarkSelectionGeneral;
        private CTRL_LoadingSplash splash;
        private bool verificar, Acuse, Inicio;
        private int IdBitacora;
        private DataTable DtGeneral, DtDOF, DtNot, DtResumen;
        private DataSet dsResumen_;

        #endregion

        public BlackListRibbonForm()
        {
            InitializeComponent();
        }

        #region Metodos

        private void StartVerify()
        {
            verificar = true;
            // The flag is set before the call, so it is already true while Verificar runs.
            VerificationBAL.Verificar(null);
        }

        private CLS_LorvavexProcess_Info GetProcess()
        {
            // ProcessName is the form's Name, which InitializeComponent sets to "xLNP020111", not
            // the class name.
            return new CLS_LorvavexProcess_Info { ProcessName = Name, Usuario = gUsuario.Login };
        }

        private void CreateColumn(GridView view, DataTable dt) { CLS_GridHelper.CreateColumn(view, dt); }
        private void CreateRule(GridView view) { CLS_GridHelper.CreateRule(view); }
        private void CreateImageColumnSATGeneral() { CLS_GridHelper.CreateImageColumn(gridViewSAT); }
        private void CreateImageColumnDOFGeneral() { CLS_GridHelper.CreateImageColumn(gridViewDOF); }
        private void CreateImageColumnNOTGeneral() { CLS_GridHelper.CreateImageColumn(gridViewNotificaciones); }
        private void CreateImageColumnGeneral() { CLS_GridHelper.CreateImageColumn(gridViewResumen); }

        // Status of the checked records of the list tab shown.
        private void ButtonEstatus_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The DOF and Notificaciones tabs use their own selectors; any other tab, Resumen
            // included, falls back to the SAT selection.
            GridCheckBoxRowSelector selection = xtraTabControl.SelectedTabPage == xtraTabPageDOF ? TempGridCheckMarkSelectionDOFGeneral
                                              : xtraTabControl.SelectedTabPage == xtraTabPageNot ? TempGridCheckMarkSelectionNOTGeneral : TempGridCheckMarkSelectionSATGeneral;
            string estatus = CLS_GridHelper.AskEstatus(e, selection);
            // A null answer from AskEstatus means no status was chosen, and nothing is changed.
            if (estatus != null)
                VerificationBAL.CambiarEstatusInvestigacion(selection, estatus);
        }

        // The verification changed a status: the grids show it and the checks are cleared.
        private void UpdateEstatusGeneral69B(string estatus)
        {
            gridControlSAT.RefreshDataSource();
            gridControlDOF.RefreshDataSource();
            gridControlNotificaciones.RefreshDataSource();
            gridControlResumen.RefreshDataSource();
            // The grids are refreshed first so they show the new values; then every selector,
            // Resumen's included, is emptied so no old check carries into the next action.
            TempGridCheckMarkSelectionSATGeneral.ClearSelection();
            TempGridCheckMarkSelectionDOFGeneral.ClearSelection();
            TempGridCheckMarkSelectionNOTGeneral.ClearSelection();
            TempGridCheckMarkSelectionGeneral.ClearSelection();
        }

        private void bbEnviarMail_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The two empty strings fill text parameters of SendMailArticle; the tables are passed
            // as the fields hold them.
            SendMailArticle(IdBitacora, CurrentArticle, DtGeneral, "", "", DtDOF, DtNot, DtResumen);
        }

        #endregion
    }
}
