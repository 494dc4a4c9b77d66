/*
 * Sets up a verification form's ribbon and grids when it loads, then exports grid data to Excel on
 * request. Load adapts the tabs and menus to the current article and opens the general
 * configuration dialog when the download directories are not set. It then builds the status
 * submenus from a data table, attaches checkbox row selectors to the four grids, and creates the
 * VerificationBAL object that later handlers share. The export handler changes VerificationBAL's
 * flags and then writes out whichever tab is selected.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using LORVAVEX.PROCNASA.Controls;
#endregion

namespace BlackListsNET.Forms
{
    public partial class BlackListRibbonForm : eBookGeneralRibbonForm
    {

        #region Form Events

        #region Load

        /// <summary>
        /// Runs its steps in order: article-specific UI, the configuration check, the status menus,
        /// the row selectors, the splash, and last the verification object with its default values.
        /// </summary>
        private void xLNP020111_Load(object sender, EventArgs e)
        {

            // For Art69 the third and fourth tabs, the notification date label, their layout
            // items and the general status menu are hidden, leaving only the pages that apply to
            // that article.
            if (CurrentArticle == CLS_Enums_Info.ArticleType.Art69)
            {
                xtraTabControl.TabPages[2].PageVisible = false;
                xtraTabControl.TabPages[3].PageVisible = false;
                LabelFechaDescargaNOT.Visible = false;
                // The history button is disabled rather than hidden, so it still shows for Art69
                // but cannot be clicked.
                barButtonItemHistorialO.Enabled = false;

                layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem9.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem8.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                barButtonItemEstatusG.Visibility = BarItemVisibility.Never;

            }

            VerificationBAL = new CLS_VerificationLNBL();

            var cls_DirParams = new CLS_ConfiguracionLNBAL();
            var cls_param = cls_DirParams.GetGeneralConfigInfo();
            var f_generalConfig = new GeneralConfigForm();
            // The configuration dialog is modal, so loading waits until the user closes it. It
            // opens when no configuration exists or when either the CSV or the XML download
            // directory is null or empty.
            if (cls_param == null)
                f_generalConfig.ShowDialog();
            else
            {
                if (string.IsNullOrEmpty(cls_param.DirDescargaCSV) ||
                    string.IsNullOrEmpty(cls_param.DirDescargaXML))
                    f_generalConfig.ShowDialog();

            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            f_generalConfig.Dispose();

            var estatusBAL = new CLS_EstatusInvestigacionBAL();
            _dtEstatus = estatusBAL.ListaEstatusInvestigacion();
            // Each status row produces two separate buttons, one in EstInvestbarSubItem and one in
            // barButtonItemEstatusG, each wired to its own handler. Both buttons take the row's
            // NUM_DOC as their Id, so the handler can tell which status was picked. ButtonTEMP
            // ends up holding only the last button created.
            foreach (DataRow dr in _dtEstatus.Rows)
            {
                ButtonTEMP = new BarButtonItem(RibbonControl.Manager, dr["Estatus"].ToString());
                ButtonTEMP.Id = Convert.ToInt32(dr["NUM_DOC"]);
                ButtonTEMP.ItemClick += new ItemClickEventHandler(ButtonEstatus_ItemClick);

                EstInvestbarSubItem.AddItem(ButtonTEMP);
                ButtonTEMP = new BarButtonItem(RibbonControl.Manager, dr["Estatus"].ToString());
                ButtonTEMP.Id = Convert.ToInt32(dr["NUM_DOC"]);
                ButtonTEMP.ItemClick += new ItemClickEventHandler(ButtonEstatusG_ItemClick);

                barButtonItemEstatusG.AddItem(ButtonTEMP);
            }

            // One selector per grid, kept in fields so other code can read which rows are checked
            // on each tab.
            TempGridCheckMarkSelectionSATGeneral = new GridCheckBoxRowSelector(gridViewSAT);
            TempGridCheckMarkSelectionDOFGeneral = new GridCheckBoxRowSelector(gridViewDOF);
            TempGridCheckMarkSelectionNOTGeneral = new GridCheckBoxRowSelector(gridViewNotificaciones);
            TempGridCheckMarkSelectionGeneral = new GridCheckBoxRowSelector(gridViewResumen);

            FormNameBarStaticItem.Caption = Name;

            splash = new CTRL_LoadingSplash(this);

            var process = GetProcess();
            // This replaces the object created earlier in Load. Its process comes from GetProcess,
            // OriginVer is carried over, and download progress is reported through
            // DownloadLS_OnCallback.
            VerificationBAL = new CLS_VerificationLNBL(process, "") { OriginVer = OriginVer };
            VerificationBAL.OnCallback += DownloadLS_OnCallback;

            // Only Art69B loads Art69B defaults; every other article, Art69 included, gets the
            // Art69 defaults.
            if (CurrentArticle == CLS_Enums_Info.ArticleType.Art69B)
                VerificationBAL.LoadDefaultValues(CLS_Enums_Info.OriginType.Main, Convert.ToInt32(CLS_Enums_Info.ArticleType.Art69B), TipoVerificacion);
            else
                VerificationBAL.LoadDefaultValues(CLS_Enums_Info.OriginType.Main, Convert.ToInt32(CLS_Enums_Info.ArticleType.Art69), TipoVerificacion);
        }

        #endregion

        #region PopUp Opciones Resultados

        /// <summary>
        /// Verification itself happens in StartVerify; the ribbon button only starts it.
        /// </summary>
        private void barButtonItemVerificar_ItemClick(object sender, ItemClickEventArgs e)
        {
            StartVerify();
        }

        private void simpleButtonLimpiar_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any failure during export is caught and its message shown in an error box, so the form
        /// stays open.
        /// </summary>
        private void barButtonItemExportar_ItemClick(Object sender, ItemClickEventArgs e)
        {
            try
            {
                // These flags are set on the shared verification object before any export,
                // whatever tab is selected.
                VerificationBAL.SetIsAuto(false);
                VerificationBAL.SetWithForm(true);
                VerificationBAL.SetWithServer0(false);

                // The checks are independent, but only one tab can be selected, so at most one
                // grid is exported.
                if (xtraTabControl.SelectedTabPage == xtraTabPageSAT)
                    CLS_Excel.ExportAndOpenExcelFile(gridControlSAT);

                if (xtraTabControl.SelectedTabPage == xtraTabPageDOF)
                    CLS_Excel.ExportAndOpenExcelFile(gridControlDOF);

                if (xtraTabControl.SelectedTabPage == xtraTabPageNot)
                    CLS_Excel.ExportAndOpenExcelFile(gridControlNotificaciones);

                if (xtraTabControl.SelectedTabPage == xtraTabPageResumen)
                {
                    var saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "Excel files (*.xlsx)|*xlsx|All files(*.*)|*.*";
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        //opciones para exportar jerarquia de gridview
                        gridViewResumen.OptionsDetail.EnableMasterViewMode = true;
                        // Master-detail and print options are set so that the export, which is
                        // WYSIWYG, includes every expanded detail and group. The options stay set
                        // on the view after the export.
                        gridViewResumen.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Embedded;
                        gridViewResumen.OptionsDetail.AllowZoomDetail = true;
                        gridViewResumen.OptionsDetail.AutoZoomDetail = true;
                        gridViewResumen.OptionsPrint.ExpandAllDetails = true;
                        gridViewResumen.OptionsPrint.ExpandAllGroups = true;
                        gridViewResumen.OptionsPrint.PrintDetails = true;
                        //opciones para exportar
                        var optionsX = new DevExpress.XtraPrinting.XlsxExportOptionsEx
                        {
                            ExportType = DevExpress.Export.ExportType.WYSIWYG
                        };

                        // A name without an extension gets ".xlsx" appended, so "report" becomes
                        // "report.xlsx", while "report.csv" is kept as typed.
                        var tempext = System.IO.Path.GetExtension(saveFileDialog.FileName);
                        gridControlResumen.ExportToXlsx(!string.IsNullOrEmpty(tempext) ? saveFileDialog.FileName : saveFileDialog.FileName + ".xlsx", optionsX);
                    }

                }


            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, @"Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #endregion
    }
}
