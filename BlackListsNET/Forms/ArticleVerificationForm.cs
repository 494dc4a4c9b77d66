/*
 * Prepares the article verification form and handles its export and clear buttons. xLNP020112_Load
 * hides article 69 elements, shows the general configuration dialog when download directories are
 * missing, and builds two sets of status buttons from the investigation status table. It then
 * attaches checkbox row selectors to four grid views and creates the verification business object
 * with a process, origin and callback. Last, it loads default values for either article 69 or 69B.
 * The export handler sets flags on that business object and then writes the grid of the selected
 * tab to Excel.
 */
#region Using...
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using LORVAVEX.PROCNASA.Controls;
using System;
using System.Data;
using System.IO;
#endregion Using...
#region Using Devexpress...
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid;
#endregion Using Devexpress...

namespace BlackListsNET.Forms
{
    public partial class ArticleVerificationForm : eBookGeneralRibbonForm
    {
        #region << Events >>

        private void xLNP020112_Load(object sender, EventArgs e)
        {
            //Si es del 69, se esconden las tabs que no corresponden...
            if (CurrentArticle == ArticleType.Art69)
            {
                // Tabs are hidden by position (third and fourth page), so reordering the tab pages
                // in the designer changes which pages disappear for article 69.
                xtraTabControl.TabPages[2].PageVisible = false;
                xtraTabControl.TabPages[3].PageVisible = false;
                LabelFechaDescargaNOT.Visible = false;
                barButtonItemHistorialO.Enabled = false;
                layoutControlItem14.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem15.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem16.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                barButtonItemEstatusG.Visibility = BarItemVisibility.Never;
            }
          
            // Getting the general configuration Info...
            CLS_ConfiguracionLNInfo cls_ConfiguracionInfo = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();

            // Creating a GeneralConfigForm...
            GeneralConfigForm generalConfigForm = new GeneralConfigForm();
            VerificationBAL = new CLS_VerificationLNBL();

            // The dialog opens when no configuration exists or when either the CSV or XML download
            // directory is null or empty; if both are set, it is never shown.
            if (cls_ConfiguracionInfo != null)
            {
                if (string.IsNullOrEmpty(cls_ConfiguracionInfo.DirDescargaCSV) || string.IsNullOrEmpty(cls_ConfiguracionInfo.DirDescargaXML))
                {
                    generalConfigForm.ShowDialog();
                }
            }
            else
            {
                generalConfigForm.ShowDialog();
            }
            // Disposed whether or not it was shown, since the form was created unconditionally
            // above.
            generalConfigForm.Dispose();

            //Lista de estatus para mostrar en los botones de estatus...
            CLS_EstatusInvestigacionBAL estatusBAL = new CLS_EstatusInvestigacionBAL();

            _dtEstatus = estatusBAL.ListaEstatusInvestigacion();

            // Each status row produces two separate buttons with the same caption and Id. One goes
            // to EstInvestbarSubItem with ButtonEstatus_ItemClick, and the other goes to
            // barButtonItemEstatusG with ButtonEstatusG_ItemClick. The table must have "Estatus"
            // and "NUM_DOC" columns, and Convert.ToInt32 throws if NUM_DOC is DBNull or not
            // numeric.
            foreach (DataRow item in _dtEstatus.Rows)
            {
                ButtonTEMP = new BarButtonItem(RibbonControl.Manager, item["Estatus"].ToString());
                ButtonTEMP.Id = Convert.ToInt32(item["NUM_DOC"]);
                ButtonTEMP.ItemClick += new ItemClickEventHandler(ButtonEstatus_ItemClick);
                EstInvestbarSubItem.AddItem(ButtonTEMP);

                ButtonTEMP = new BarButtonItem(RibbonControl.Manager, item["Estatus"].ToString());
                ButtonTEMP.Id = Convert.ToInt32(item["NUM_DOC"]);
                ButtonTEMP.ItemClick += new ItemClickEventHandler(ButtonEstatusG_ItemClick);
                barButtonItemEstatusG.AddItem(ButtonTEMP);
            }

            // Assigning GridCheckBoxRowSelector..
            TempGridCheckMarkSelectionIndividual = new GridCheckBoxRowSelector(gridViewIndividual);
            // One selector per grid view, so row checks in the individual, DOF, notifications and
            // summary grids are tracked independently.
            TempGridCheckMarkSelectionDOFIndividual = new GridCheckBoxRowSelector(gridViewDOF);
            TempGridCheckMarkSelectionNOTIndividual = new GridCheckBoxRowSelector(gridViewNotificaciones);
            TempGridCheckMarkSelectionGeneral = new GridCheckBoxRowSelector(gridViewResumen);

            // Form name...
            FormNameBarStaticItem.Caption = this.Name;

            // Init the splash control...
            splash = new CTRL_LoadingSplash(this);

            // Creating the process...
            CLS_LorvavexProcess_Info TempLorvavexProcess_Info = GetProcess();

            // Inializing the verification BAL...
            VerificationBAL = new CLS_VerificationLNBL(TempLorvavexProcess_Info, "")
            {
                OriginVer = this.OriginVer,
                StyleType = GeneralOrIndividual.Individual
            };

            // Subscribed before the defaults are loaded, so any callback raised from that point on
            // reaches DownloadLS_OnCallback.
            VerificationBAL.OnCallback += DownloadLS_OnCallback;

            // Loading the default values for the first type VerificarLNVM...
            if (CurrentArticle == ArticleType.Art69)
            {
                // The article enum is passed as its int value; any article other than 69 falls
                // into the else branch and loads 69B defaults.
                VerificationBAL.LoadDefaultValues(OriginType.Iniciar, (int)ArticleType.Art69, TipoVerificacion);
            }
            else
            {
                //Por defecto se verificarán los VM y los 69B...
                VerificationBAL.LoadDefaultValues(OriginType.Iniciar, (int)ArticleType.Art69B, TipoVerificacion);
            }
        }

        #endregion << Events >>

        #region << Verify >>

        // Handles the start verification...
        private void barButtonItemVerificar_ItemClick(object sender, ItemClickEventArgs e)
        {
            // All verification work is delegated to StartVerify.
            StartVerify();
        }

        #endregion << Verify >>

        #region << Private Methods >>

        // Clears the captured RFCs...
        private void simpleButtonLimpiar_Click(object sender, EventArgs e)
        {
            // Only the text box is emptied; results already shown in the grids stay as they are.
            textBoxRfcs.Text = "";
        }

        // Handles the export that extracts the table, font and color...
        private void barButtonItemExportar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // These three flags are set on the verification object on every export, before the
                // tab is checked, even when no branch below matches.
                VerificationBAL.SetIsAuto(false);
                VerificationBAL.SetWithForm(true);                                                 //Set form
                VerificationBAL.SetWithServer0(false);

                // The selected tab picks the grid to export; if it is none of the four pages,
                // nothing is exported and no message is shown.
                if (xtraTabControl.SelectedTabPage == xtraTabPageSAT)
                {
                    CLS_Excel.ExportAndOpenExcelFile(gridControlIndividual);
                }
                else if (xtraTabControl.SelectedTabPage == xtraTabPageDOF)
                {
                    CLS_Excel.ExportAndOpenExcelFile(gridControlDOF);
                }
                else if (xtraTabControl.SelectedTabPage == xtraTabPageNot)
                {
                    CLS_Excel.ExportAndOpenExcelFile(gridControlNotificaciones);
                }
                else if (xtraTabControl.SelectedTabPage == xtraTabPageResumen )
                {
                    if (xtraTabControl.SelectedTabPage == xtraTabPageResumen)
                    {
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        // Opens the save dialog only for the summary tab; the other tabs export
                        // through CLS_Excel.ExportAndOpenExcelFile without it.
                        saveFileDialog.Filter = "Excel files (*.xlsx)|*xlsx|All files(*.*)|*.*";

                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            #region Referencia para exportar con detalles

                            // Master-detail mode and print options that expand all details and
                            // groups make the export include each summary row's detail rows, not
                            // only the collapsed master rows.
                            gridViewResumen.OptionsDetail.EnableMasterViewMode = true;
                            gridViewResumen.OptionsDetail.DetailMode = DetailMode.Embedded;
                            gridViewResumen.OptionsDetail.AllowZoomDetail = true;
                            gridViewResumen.OptionsDetail.AutoZoomDetail = true;
                            gridViewResumen.OptionsPrint.ExpandAllDetails = true;
                            gridViewResumen.OptionsPrint.ExpandAllGroups = true;
                            gridViewResumen.OptionsPrint.PrintDetails = true;

                            var options = new XlsxExportOptionsEx();
                            // WYSIWYG export keeps the grid's on-screen layout, including the
                            // embedded detail views configured above.
                            options.ExportType = DevExpress.Export.ExportType.WYSIWYG;

                            string extension = Path.GetExtension(saveFileDialog.FileName);
                            // An extension is appended only when the chosen name has none:
                            // "resumen" becomes "resumen.xlsx", while "resumen.xls" is kept as
                            // typed even though the content is XLSX.
                            string text = !String.IsNullOrEmpty(extension) ? saveFileDialog.FileName : saveFileDialog.FileName + ".xlsx";

                            this.gridControlResumen.ExportToXlsx(text, options);
                            
                            #endregion Referencia para exportar con detalles
                        }
                        // Runs whether the user confirmed or cancelled the dialog.
                        saveFileDialog.Dispose();
                    }
                }
                
            }
            catch (Exception exc)
            {
                // Any exception from the business object, dialog or export is shown to the user
                // and not rethrown, so the form stays open.
                MessageBox.Show(exc.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion << Private Methods >>
    }
}
