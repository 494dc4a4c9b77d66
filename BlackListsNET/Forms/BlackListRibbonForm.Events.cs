/*
 * Handles two kinds of events for the black list ribbon form. DownloadLS_OnCallback receives step
 * messages from a background task, each keyed by a step string, and turns each one into a UI
 * action. Those actions show or hide the splash, bind received tables to the SAT, DOF,
 * notification and summary grids, format and group those grids, set date labels and open a report
 * viewer. The callback shares state with the rest of the form through fields such as verificar,
 * Acuse, bEnableEvents, Inicio and the stored tables. The Comprobantes handler takes the single
 * checked row of the active tab and runs a filtered subset of the "AuditaNET" satellite with that
 * row's RFC and ORIGEN values.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using System.Diagnostics;
using System.Drawing.Imaging;
using Microsoft.Win32;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.WinForms;
namespace BlackListsNET.Forms
{
    public partial class BlackListRibbonForm : eBookGeneralRibbonForm
    {
        #region Callback
        /// <summary>
        /// Dispatches on e.StepCustom, where each step string selects one UI action and any string
        /// not listed here does nothing. All branches run inside one try block, so an exception in
        /// a step ends that step only and goes to the catch at the bottom.
        /// </summary>
        private void DownloadLS_OnCallback(object sender, LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo e)
        {
            try
            {
                switch (e.StepCustom)
                {
                    case "SHOWLOADING":
                        // bEnableEvents stays false from here until HIDELOADING sets it back,
                        // which covers the whole time the splash is on screen.
                        bEnableEvents = false;
                        splash.Show(e.MssgGral, e.MssgDet);
                        // While a verification is running, the verify button stays disabled until
                        // FINISHED, SHOWMSSG or SHOWERROR arrives. Each of those re-enables it and
                        // clears verificar.
                        if (verificar)
                        {
                            barButtonItemVerificar.Enabled = false;
                            Acuse = true;
                        }
                        break;
                    case "FINISHED":
                        // Sets the bar to 100 and repaints it, then blocks this thread for one
                        // second, so the full bar is on screen before the modal message box
                        // appears.
                        splash.SetProgressValue(100);
                        splash.Refresh();
                        System.Threading.Thread.Sleep(1000);
                        MessageBox.Show("Proceso finalizado.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Closes a running verification. Clearing verificar makes later messages
                        // skip this block, and the verify, mail and acknowledgement buttons become
                        // usable again. SHOWMSSG and SHOWERROR repeat the same reset, so any one
                        // of the three closes a verification.
                        if (verificar)
                        {
                            barButtonItemVerificar.Enabled = true;
                            verificar = false;
                            bbEnviarMail.Enabled = true;
                            barButtonItemAcuse.Enabled = true;
                            Acuse = true;
                        }
                        
                        break;
                    case "HIDELOADING":
                        // Mirrors SHOWLOADING by re-enabling events and hiding the splash. It does
                        // not touch verificar, so a verification stays open until one of the
                        // message steps arrives.
                        bEnableEvents = true;
                        splash.Hide();
                        break;
                    case "SHOWMSSG":
                        // Shows the task's general message with the information icon. SHOWERROR
                        // below differs only in its icon.
                        MessageBox.Show(e.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (verificar)
                        {
                            barButtonItemVerificar.Enabled = true;
                            verificar = false;
                            bbEnviarMail.Enabled = true;
                            barButtonItemAcuse.Enabled = true;
                            Acuse = true;
                        }
                        
                        break;
                    case "SHOWERROR":
                        MessageBox.Show(e.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (verificar)
                        {
                            barButtonItemVerificar.Enabled = true;
                            verificar = false;
                            bbEnviarMail.Enabled = true;
                            barButtonItemAcuse.Enabled = true;
                            Acuse = true;
                        }
                        break;
                    case "LOADONGRIDGENERALINICIO":
                        // Keeps the received table in DtGeneral and binds it. The image column is
                        // added after binding, and BestFitColumns runs last, once the data and
                        // that column are in place.
                        DtGeneral = e.TableValue;
                        gridControlSAT.DataSource = DtGeneral;
                        gridControlSAT.RefreshDataSource();
                        gridViewSAT.ExpandAllGroups();
                        CreateImageColumnSATGeneral();
                        gridViewSAT.BestFitColumns();
                        break;   
                    case "CONTROLDATEVERIFICATION":                      
                        // The task sends the verification date as ready-made text for the label.
                        this.labelControlDateVerificacion.Text = e.StrValue;
                        break;
                    case "LOADFECHADESCARGA":
                        // A complete (local lists) verification labels the date as the last download. Any other type
                        // labels it as the list update date.
                        if (TipoVerificacion == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Completa)
                        {
                            this.labelDescargaSAT.Text = "Ultima Descarga SAT:";
                        }
                        else
                        {
                            this.labelDescargaSAT.Text = "Fecha de Actualizacion Listas SAT:";
                        }
                        // A null StrValue becomes empty label text.
                        this.LabelFechaDescargaSAT.Text = e.StrValue ?? "";
                        break;
                    case "LOADFORMAT":                      
                        // Only one date column gets the custom yyyy/MM/dd display format:
                        // FECHAINICIALCORREGIDA for Art69 and FECHASATPRESUNTOCORREGIDA for any
                        // other article. The loop reaches the name indexer only when a column with
                        // that field name exists in the view.
                        if (CurrentArticle == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Art69)
                        {
                            foreach (GridColumn col in gridViewSAT.Columns)
                            {
                                if (col.FieldName == "FECHAINICIALCORREGIDA")
                                {
                                    gridViewSAT.Columns["FECHAINICIALCORREGIDA"].DisplayFormat.FormatString = "yyyy/MM/dd";
                                    gridViewSAT.Columns["FECHAINICIALCORREGIDA"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                }
                            }
                        }
                        else
                        {
                            foreach (GridColumn col in gridViewSAT.Columns)
                            {
                                if (col.FieldName == "FECHASATPRESUNTOCORREGIDA")
                                {
                                    gridViewSAT.Columns["FECHASATPRESUNTOCORREGIDA"].DisplayFormat.FormatString = "yyyy/MM/dd";
                                    gridViewSAT.Columns["FECHASATPRESUNTOCORREGIDA"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                }
                            }
                        }

                        // Drops any earlier grouping, then groups by ORIGEN and TIPO only if both
                        // columns exist. If either column is missing, the view stays ungrouped.
                        // The inner break ends only the TIPO search, and the outer loop keeps
                        // scanning.
                        gridViewSAT.ClearGrouping();
                        foreach (GridColumn col1 in gridViewSAT.Columns)
                        {
                            if (col1.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn col2 in gridViewSAT.Columns)
                                {
                                    if (col2.FieldName == "TIPO")
                                    {
                                        GridColumn gc1 = gridViewSAT.Columns["ORIGEN"];
                                        GridColumn gc2 = gridViewSAT.Columns["TIPO"];
                                        // BeginSort and EndSort wrap the two GroupIndex changes,
                                        // so the view re-sorts once instead of after each change.
                                        gridViewSAT.BeginSort();
                                        // GroupIndex 0 is the outer level and 1 nests inside it,
                                        // so each ORIGEN group holds its TIPO groups.
                                        gc1.GroupIndex = 0;
                                        gc2.GroupIndex = 1;
                                        gridViewSAT.EndSort();
                                        gridViewSAT.ExpandAllGroups();
                                        break;
                                    }
                                }
                            }
                        }
                        // When an RFC column exists, adds a footer count and a per-group count of
                        // RFC values. The break stops the scan at the first RFC column.
                        foreach (GridColumn col in gridViewSAT.Columns)
                        {
                            if (col.FieldName == "RFC")
                            {
                                DevExpress.XtraGrid.GridColumnSummaryItem columnSummaryItem1;
                                columnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                columnSummaryItem1.FieldName = "RFC";
                                columnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                // The #.# pattern forces no digits, and .NET drops the decimal
                                // point when there is no fraction. For example, 12 rows give
                                // "Total: 12".
                                columnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewSAT.Columns["RFC"].Summary.Add(columnSummaryItem1);
                                DevExpress.XtraGrid.GridGroupSummaryItem groupSummaryItem2;
                                groupSummaryItem2 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                groupSummaryItem2.FieldName = "RFC";
                                groupSummaryItem2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                groupSummaryItem2.DisplayFormat = "Total = {0:#.#}";
                                // GroupSummary belongs to the view, not to the column, so this
                                // count shows in every group row, e.g. "Total = 3" for a group of
                                // three.
                                this.gridViewSAT.GroupSummary.Add(groupSummaryItem2);
                                break;
                            }
                        }                      
                        break;
                    case "IDBITACORA":
                        // Stores the integer id sent by the task.
                        IdBitacora = e.IntValue;
                        break;
                    case "LOADREPORTRPT":
                        // e.Obj is cast directly to DataSet, so any other object throws and ends
                        // in the outer error box. The viewer is modal and is disposed afterwards,
                        // because a form shown with ShowDialog is not disposed when it closes.
                        LORVAVEX.MINETRA.WinForms.eBook.Forms.ReportViewerForm form = new LORVAVEX.MINETRA.WinForms.eBook.Forms.ReportViewerForm();
                        form.ReportSource = (DataSet)e.Obj;
                        form.RPTPath = e.StrValue;
                        form.ShowDialog();
                        form.Dispose();
                        break;
                    case "BUTTONTEMP":
                        // Keeps the BarSubItem passed in e.Obj; the direct cast throws for any
                        // other type.
                        EstInvestbarSubItem = (DevExpress.XtraBars.BarSubItem)e.Obj;
                        break;
                    case "LOADONGRIDDOF":
                        // Same binding sequence as the SAT grid, applied to the DOF table and
                        // grid.
                        DtDOF = e.TableValue;
                        gridControlDOF.DataSource = DtDOF;
                        gridControlDOF.RefreshDataSource();
                        gridViewDOF.ExpandAllGroups();
                        CreateImageColumnDOFGeneral();
                        gridViewDOF.BestFitColumns();
                        break;
                    case "LOADONGRIDNOT":
                        // Same binding sequence, applied to the notifications table and grid.
                        DtNot= e.TableValue;
                        gridControlNotificaciones.DataSource = DtNot;
                        gridControlNotificaciones.RefreshDataSource();
                        gridViewNotificaciones.ExpandAllGroups();
                        CreateImageColumnNOTGeneral();
                        gridViewNotificaciones.BestFitColumns();
                        break;

                    case "LOADFORMATDOF":
                        // Groups the DOF view like LOADFORMAT, by ORIGEN then TIPO when both
                        // exist, but sets no date format. It checks for RFC inside the same column
                        // scan, with no break, so every RFC column found gets a footer count and a
                        // group count.
                        gridViewDOF.ClearGrouping();
                        foreach (GridColumn col1 in gridViewDOF.Columns)
                        {
                            if (col1.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn col2 in gridViewDOF.Columns)
                                {
                                    if (col2.FieldName == "TIPO")
                                    {
                                        GridColumn gc1 = gridViewDOF.Columns["ORIGEN"];
                                        GridColumn gc2 = gridViewDOF.Columns["TIPO"];
                                        gridViewDOF.BeginSort();
                                        gc1.GroupIndex = 0;
                                        gc2.GroupIndex = 1;
                                        gridViewDOF.EndSort();
                                        gridViewDOF.ExpandAllGroups();
                                        break;
                                    }
                                }
                            }
                            if (col1.FieldName == "RFC")
                            {
                                DevExpress.XtraGrid.GridColumnSummaryItem columnSummaryItem1;
                                columnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                columnSummaryItem1.FieldName = "RFC";
                                columnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                columnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewDOF.Columns["RFC"].Summary.Add(columnSummaryItem1);
                                DevExpress.XtraGrid.GridGroupSummaryItem groupSummaryItem2;
                                groupSummaryItem2 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                groupSummaryItem2.FieldName = "RFC";
                                groupSummaryItem2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                groupSummaryItem2.DisplayFormat = "Total = {0:#.#}";
                                this.gridViewDOF.GroupSummary.Add(groupSummaryItem2);
                            }
                        }
                        break;

                    case "LOADFORMATNOT":
                        // Same grouping and RFC counts as the DOF step, applied to the
                        // notifications view.
                        gridViewNotificaciones.ClearGrouping();
                        foreach (GridColumn col1 in gridViewNotificaciones.Columns)
                        {
                            if (col1.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn col2 in gridViewNotificaciones.Columns)
                                {
                                    if (col2.FieldName == "TIPO")
                                    {
                                        GridColumn gc1 = gridViewNotificaciones.Columns["ORIGEN"];
                                        GridColumn gc2 = gridViewNotificaciones.Columns["TIPO"];
                                        gridViewNotificaciones.BeginSort();
                                        gc1.GroupIndex = 0;
                                        gc2.GroupIndex = 1;
                                        gridViewNotificaciones.EndSort();
                                        gridViewNotificaciones.ExpandAllGroups();
                                        break;
                                    }
                                }
                            }
                            if (col1.FieldName == "RFC")
                            {
                                DevExpress.XtraGrid.GridColumnSummaryItem columnSummaryItem1;
                                columnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                columnSummaryItem1.FieldName = "RFC";
                                columnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                columnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewNotificaciones.Columns["RFC"].Summary.Add(columnSummaryItem1);
                                DevExpress.XtraGrid.GridGroupSummaryItem groupSummaryItem2;
                                groupSummaryItem2 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                groupSummaryItem2.FieldName = "RFC";
                                groupSummaryItem2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                groupSummaryItem2.DisplayFormat = "Total = {0:#.#}";
                                this.gridViewNotificaciones.GroupSummary.Add(groupSummaryItem2);
                            }
                        }
                        break;

                    case "LOADFECHADESCARGADOF":
                        // Same label choice as the SAT date, applied to the DOF label pair. Here
                        // e.StrValue is assigned as it is, without the null-to-empty step used for
                        // the SAT label.
                        if (TipoVerificacion == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Completa)
                        {
                            this.LabelFechaDescargaDOF.Text = "Ultima Descarga DOF:";
                        }
                        else
                        {
                            this.LabelFechaDescargaDOF.Text = "Fecha de Actualizacion Listas DOF:";
                        }
                        this.labelControlDateDescargaDOF.Text = e.StrValue;
                        break;

                    case "LOADFECHADESCARGANOT":
                        // Same label choice, applied to the notifications label pair.
                        if (TipoVerificacion == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Completa)
                        {
                            this.LabelFechaDescargaNOT.Text = "Ultima Descarga Notificaciones:";
                        }
                        else
                        {
                            this.LabelFechaDescargaNOT.Text = "Fecha de Actualizacion Listas Notificaciones:";
                        }
                        this.labelControlDateDescargaNOT.Text = e.StrValue;
                        break;
                    case "LOADONGRIDRESUMEN":
                        // Clears the summary view's columns and rebuilds them from the received
                        // table before binding, so no columns from an earlier table remain.
                        DtResumen = e.TableValue;
                        gridViewResumen.Columns.Clear();
                        CreateColumn(gridViewResumen, DtResumen);

                        // The data calls below replace these empty tables. Only tables that come
                        // back non-null are added to the set.
                        DataTable dt69 = new DataTable("Art69");
                        DataTable dt69B = new DataTable("Art69B");
                        DataTable dtDOF = new DataTable("DOF");
                        DataTable dtNot = new DataTable("Notificaciones");
                        // DtResumen becomes table 0 of a new DataSet and is the parent of every
                        // relation built below. A DataTable can belong to only one DataSet, so if
                        // the received table already has one, this Add throws and the outer catch
                        // reports it.
                        DataSet ds = new DataSet();
                        ds.Tables.Add(DtResumen);
                        LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.BlackList.CLS_FuncionesBL_DAL getData = new LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.BlackList.CLS_FuncionesBL_DAL();
                        // The data object reads from the system connection string in the global
                        // configuration.
                        getData.ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                        // For Art69, only the Art69 table is fetched. It sits at index 1 because
                        // it is the only table added after the summary.
                        if (CurrentArticle == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Art69)
                        {
                            // If getArt69 returns null, no table or relation is added and the
                            // summary rows have no child rows.
                            dt69 = getData.getArt69();
                            if (dt69 != null)
                            {
                                ds.Tables.Add(dt69);
                                // Relations pair rows on RFC plus ORIGEN. Passing false creates no
                                // unique or foreign key constraints, so summary rows without child
                                // rows, or repeated keys, don't block the relation. If building or
                                // adding the relation still fails, the empty catch leaves the
                                // table in the set without a relation.
                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];
                                parentColumns[0] = ds.Tables[0].Columns["RFC"];
                                parentColumns[1] = ds.Tables[0].Columns["ORIGEN"];
                                childColumns[0] = ds.Tables[1].Columns["RFC"];
                                childColumns[1] = ds.Tables[1].Columns["ORIGEN"];
                                try
                                {
                                    DataRelation relation = new DataRelation("Art69", parentColumns, childColumns, false);
                                    ds.Relations.Add(relation);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // For Art69B, up to three child tables are fetched in this order: Art69B,
                        // DOF, then notifications. countTabla starts at 1 because index 0 holds
                        // the summary, and it rises only after a table is added, so it always
                        // points at the table just added. Example: if getArt69B returns null, DOF
                        // lands at index 1 and is read there, and notifications land at index 2.
                        if (CurrentArticle == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Art69B)
                        {
                            int countTabla = 1;
                            dt69B = getData.getArt69B();
                            if (dt69B != null)
                            {
                                ds.Tables.Add(dt69B);
                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];
                                parentColumns[0] = ds.Tables[0].Columns["RFC"];
                                parentColumns[1] = ds.Tables[0].Columns["ORIGEN"];
                                childColumns[0] = ds.Tables[countTabla].Columns["RFC"];
                                childColumns[1] = ds.Tables[countTabla].Columns["ORIGEN"];
                                countTabla++;
                                try
                                {
                                    DataRelation relation = new DataRelation("Art69B", parentColumns, childColumns, false);
                                    ds.Relations.Add(relation);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // Each relation is named after the table it links, with the same RFC
                            // and ORIGEN pairing, and a failure to add it is ignored.
                            dtDOF = getData.getDOF();
                            if (dtDOF != null)
                            {
                                ds.Tables.Add(dtDOF);
                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];
                                parentColumns[0] = ds.Tables[0].Columns["RFC"];
                                parentColumns[1] = ds.Tables[0].Columns["ORIGEN"];
                                childColumns[0] = ds.Tables[countTabla].Columns["RFC"];
                                childColumns[1] = ds.Tables[countTabla].Columns["ORIGEN"];
                                countTabla++;
                                try
                                {
                                    DataRelation relation = new DataRelation("DOF", parentColumns, childColumns, false);
                                    ds.Relations.Add(relation);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            dtNot = getData.getNotificaciones();
                            if (dtNot != null)
                            {
                                ds.Tables.Add(dtNot);
                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];
                                parentColumns[0] = ds.Tables[0].Columns["RFC"];
                                parentColumns[1] = ds.Tables[0].Columns["ORIGEN"];
                                childColumns[0] = ds.Tables[countTabla].Columns["RFC"];
                                childColumns[1] = ds.Tables[countTabla].Columns["ORIGEN"];
                                countTabla++;
                                try
                                {
                                    DataRelation relation = new DataRelation("Notificaciones", parentColumns, childColumns, false);
                                    ds.Relations.Add(relation);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        
                        // The assembled set is kept in dsResumen_. The grid is bound to
                        // ds.Tables[0], the parent of every relation above, so it can reach the
                        // child rows through that table.
                        dsResumen_ = ds;
                        gridControlResumen.DataSource = ds.Tables[0];
                        gridControlResumen.RefreshDataSource();
                        gridViewResumen.ExpandAllGroups();
                        CreateImageColumnGeneral();
                        // CreateRule runs after binding and after the image column is added, and
                        // BestFitColumns runs last, once the columns are final.
                        CreateRule(gridViewResumen);
                        gridViewResumen.BestFitColumns();
                        break;
                    case "UPDATEESTATUS":
                        // Hands the status string unchanged to UpdateEstatusGeneral69B.
                        UpdateEstatusGeneral69B(e.StrValue);
                        break;
                    case "LOADFORMATRESUMEN":
                        // Groups the summary view by ORIGEN only. The group count is added only
                        // while Inicio is false; Inicio is then set true, and nothing in this file
                        // resets it, so on later calls this step adds no new group count.
                        gridViewResumen.ClearGrouping();
                        foreach (GridColumn col1 in gridViewResumen.Columns)
                        {
                            if (col1.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn col2 in gridViewResumen.Columns)
                                {
                                    if (col2.FieldName == "ORIGEN")
                                    {
                                        GridColumn gc1 = gridViewResumen.Columns["ORIGEN"];
                                        gridViewResumen.BeginSort();
                                        // Uses a single group level, unlike the other views, which
                                        // nest TIPO under ORIGEN.
                                        gc1.GroupIndex = 0;
                                        gridViewResumen.EndSort();
                                        gridViewResumen.ExpandAllGroups();
                                        break;
                                    }
                                }
                            }
                            if (col1.FieldName == "RFC")
                            {
                                DevExpress.XtraGrid.GridColumnSummaryItem columnSummaryItem1;
                                columnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                columnSummaryItem1.FieldName = "RFC";
                                columnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                columnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewResumen.Columns["RFC"].Summary.Add(columnSummaryItem1);
                                if (!Inicio)
                                {
                                    DevExpress.XtraGrid.GridGroupSummaryItem groupSummaryItem2;
                                    groupSummaryItem2 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                    groupSummaryItem2.FieldName = "RFC";
                                    groupSummaryItem2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                    groupSummaryItem2.DisplayFormat = "Total = {0:#.#}";
                                    this.gridViewResumen.GroupSummary.Add(groupSummaryItem2);
                                    Inicio = true;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, with an error icon and the same caption as
                // the other boxes.
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion Callback

        #region Comprobantes
        /// <summary>
        /// Needs the "AuditaNET" satellite and the "SubSetFactByPagosAuditaNET_LN" subset
        /// configuration. If the satellite is missing, all four check-mark selections are cleared.
        /// If the subset is missing, the method returns after a message. Otherwise it builds a
        /// button configuration in code and runs it for the single checked row of the selected tab.
        /// </summary>
        private void barButtonItemComprobantesAuditaNET_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL satelliteBL = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL();
            // A null result is taken to mean the satellite is not installed.
            LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_SatelliteInfo satelliteInfo = satelliteBL.GetSatellite("AuditaNET");
            if (satelliteInfo != null)
            {
                LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_SubSet subSetBL = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_SubSet();
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_SubsetInfo subSetInfo = subSetBL.GetSubSetConfiguration("SubSetFactByPagosAuditaNET_LN");
                if (subSetInfo == null)
                {
                    // Without this subset there is nothing to run, so the method stops before
                    // building the button configuration.
                    MessageBox.Show("No se encuentra el subconjunto, favor de ejecutar el CHK BlackLists.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo ButtonCfg = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo();
                // MinetraParameters lists FILTER_PARM01 with &RFC and FILTER_PARM02 with &ORIGEN.
                // The hashtables built below supply values under those same two keys.
                ButtonCfg.MinetraOptionType = LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_OptionTypeInfo.eMinetraElement.SubSet;
                ButtonCfg.MinetraParameters = "FILTER_PARM01=&RFC;FILTER_PARM02=&ORIGEN";
                ButtonCfg.Description = "Visualizar facturas de RFC";
                ButtonCfg.Enabled = true;
                // Id, IdConfiguracion and Order are fixed values, because the whole configuration
                // is built here rather than read from storage.
                ButtonCfg.Id = 10000;
                ButtonCfg.IdConfiguracion = 1;
                // OptionTypeId ties the button to the subset found above, using its id as text.
                ButtonCfg.OptionTypeId = subSetInfo.Id.ToString();
                ButtonCfg.Order = 1;
                ButtonCfg.ProcessType = LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo.eType.FilterSave;
                ButtonCfg.ProgramName = "Subset_F_AuditaNET";
                ButtonCfg.ProgramSectionName = "";
                ButtonCfg.Prompt = "FacturaxRFC_AuditaNET";
                // The four tab checks are separate if statements, but only one page can be
                // selected at a time, so at most one branch runs. Any other page does nothing.
                if (xtraTabControl.SelectedTabPage == xtraTabPageSAT)
                {
                    // Exactly one checked row is required. A null selection object, zero rows and
                    // two or more rows all get the same one-RFC message. Example: with 2 rows
                    // checked, SelectedCount is 2 and nothing is run.
                    if (TempGridCheckMarkSelectionSATGeneral != null && TempGridCheckMarkSelectionSATGeneral.SelectedCount == 1)
                    {
                        Hashtable htParameters = new Hashtable();
                        // The "Origen" lookup finds the ORIGEN column, because DataTable column
                        // names are matched case-insensitively when the match is unambiguous.
                        htParameters.Add("FILTER_PARM01", ((TempGridCheckMarkSelectionSATGeneral.GetSelectedRow(0) as System.Data.DataRowView)["RFC"]).ToString());
                        htParameters.Add("FILTER_PARM02", ((TempGridCheckMarkSelectionSATGeneral.GetSelectedRow(0) as System.Data.DataRowView)["Origen"]).ToString());
                        LORVAVEX.MINETRA.WinForms.eBook.CLS_Process Process = new LORVAVEX.MINETRA.WinForms.eBook.CLS_Process();
                        // A new process object is created for each click and runs the subset
                        // filtered by this row's RFC and origin.
                        Process.ExecuteProcess(ButtonCfg, htParameters);
                    }
                    else
                    {
                        MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // Same check and run, using the DOF grid's selection.
                if (xtraTabControl.SelectedTabPage == xtraTabPageDOF)
                {
                    if (TempGridCheckMarkSelectionDOFGeneral != null && TempGridCheckMarkSelectionDOFGeneral.SelectedCount == 1)
                    {
                        Hashtable htParameters = new Hashtable();
                        htParameters.Add("FILTER_PARM01", ((TempGridCheckMarkSelectionDOFGeneral.GetSelectedRow(0) as System.Data.DataRowView)["RFC"]).ToString());
                        htParameters.Add("FILTER_PARM02", ((TempGridCheckMarkSelectionDOFGeneral.GetSelectedRow(0) as System.Data.DataRowView)["Origen"]).ToString());
                        LORVAVEX.MINETRA.WinForms.eBook.CLS_Process Process = new LORVAVEX.MINETRA.WinForms.eBook.CLS_Process();
                        Process.ExecuteProcess(ButtonCfg, htParameters);
                    }
                    else
                    {
                        MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // Same check and run, using the notifications grid's selection.
                if (xtraTabControl.SelectedTabPage == xtraTabPageNot)
                {
                    if (TempGridCheckMarkSelectionNOTGeneral != null && TempGridCheckMarkSelectionNOTGeneral.SelectedCount == 1)
                    {
                        Hashtable htParameters = new Hashtable();
                        htParameters.Add("FILTER_PARM01", ((TempGridCheckMarkSelectionNOTGeneral.GetSelectedRow(0) as System.Data.DataRowView)["RFC"]).ToString());
                        htParameters.Add("FILTER_PARM02", ((TempGridCheckMarkSelectionNOTGeneral.GetSelectedRow(0) as System.Data.DataRowView)["Origen"]).ToString());
                        LORVAVEX.MINETRA.WinForms.eBook.CLS_Process Process = new LORVAVEX.MINETRA.WinForms.eBook.CLS_Process();
                        Process.ExecuteProcess(ButtonCfg, htParameters);
                    }
                    else
                    {
                        MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // Same check and run, using the summary grid's selection.
                if (xtraTabControl.SelectedTabPage == xtraTabPageResumen)
                {
                    if (TempGridCheckMarkSelectionGeneral != null && TempGridCheckMarkSelectionGeneral.SelectedCount == 1)
                    {
                        Hashtable htParameters = new Hashtable();
                        htParameters.Add("FILTER_PARM01", ((TempGridCheckMarkSelectionGeneral.GetSelectedRow(0) as System.Data.DataRowView)["RFC"]).ToString());
                        htParameters.Add("FILTER_PARM02", ((TempGridCheckMarkSelectionGeneral.GetSelectedRow(0) as System.Data.DataRowView)["Origen"]).ToString());
                        LORVAVEX.MINETRA.WinForms.eBook.CLS_Process Process = new LORVAVEX.MINETRA.WinForms.eBook.CLS_Process();
                        Process.ExecuteProcess(ButtonCfg, htParameters);
                    }
                    else
                        MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show("No se encuentra instalado AuditaNET", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The null-conditional calls skip selections that are null and clear the others.
                TempGridCheckMarkSelectionSATGeneral?.ClearSelection();
                TempGridCheckMarkSelectionDOFGeneral?.ClearSelection();
                TempGridCheckMarkSelectionNOTGeneral?.ClearSelection();
                TempGridCheckMarkSelectionGeneral?.ClearSelection();
            }
        }
        #endregion Comprobantes

    }
}
