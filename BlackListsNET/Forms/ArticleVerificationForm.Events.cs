/*
 * Implements two handlers of the verification form: the callback that applies each progress step
 * sent by a background task, and a ribbon button that opens an invoice view for one selected RFC.
 * The callback switches on the step name. Depending on the step, it shows or hides the splash
 * screen, binds returned tables to the individual, DOF, notification and summary grids, applies
 * grouping, date formats and RFC counts, fills date labels, stores a log id or opens a report
 * viewer. The fields verificar, Acuse, bEnableEvents, Inicio and the DT* tables are shared across
 * steps and across calls. The LOADFORMAT* steps only act on columns the grid already has, so they
 * take effect only after the matching LOADONGRID* step has bound a table. The button handler
 * checks that the satellite and its subset exist, then passes RFC and Origen from exactly one
 * checked row of the active tab to CLS_Process.ExecuteProcess.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Net.Mail;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.Utils;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using DataSet = System.Data.DataSet;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraGrid;
using GridColumn = DevExpress.XtraGrid.Columns.GridColumn;
using LORVAVEX.MINETRA.Satelites.iPaper.Core.DataLayer.BlackList;
using LORVAVEX.PROCNASA.BackgroundTask;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraBars;
using static LORVAVEX.PROCNASA.GLOBAL;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.eBook.Forms;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.BlackLists;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.WinForms.eBook;

namespace BlackListsNET.Forms
{
    public partial class ArticleVerificationForm : eBookGeneralRibbonForm
    {
        /// <summary>
        /// Single entry point for every step the background task reports; e.StepCustom picks the
        /// branch, and a step name matching no case does nothing. Any exception thrown inside a
        /// step, such as a failed cast or a null column, is caught by the outer catch and shown in
        /// an error box instead of leaving this method.
        /// </summary>
        private void DownloadLS_OnCallback(object sender, CLS_BackgroundResponseInfo e)
        {
            try
            {
                // Case labels are compared as exact, case-sensitive strings, so a step name that
                // differs only in letter case matches nothing and is ignored.
                switch (e.StepCustom)
                {
                    case "SHOWLOADING":
                        // bEnableEvents stays false while the splash is up; only the HIDELOADING
                        // step sets it back to true, so a run that never sends HIDELOADING leaves
                        // it false.
                        bEnableEvents = false;
                        splash.Show(e.MssgGral, e.MssgDet);
                        // During a verification run the verify button is disabled here, so the run
                        // cannot be started again until FINISHED, SHOWMSSG or SHOWERROR re-enables
                        // it.
                        if (verificar)
                        {
                            barButtonItemVerificar.Enabled = false;
                            Acuse = true;
                        }
                        break;

                    case "LOADONGRID":
                        // Unlike LOADONGRIDINDIVIDUALINICIO, this step binds the table without
                        // storing it in DTIndividual, so DTIndividual keeps whatever table it held
                        // before.
                        gridControlIndividual.DataSource = e.TableValue;
                        gridControlIndividual.RefreshDataSource();
                        break;

                    case "FINISHED":
                        // The bar is forced to 100 and repainted, then the thread running this
                        // callback sleeps one second so the full bar stays visible before the
                        // message box appears.
                        splash.SetProgressValue(100);
                        splash.Refresh();
                        System.Threading.Thread.Sleep(1000);

                        MessageBox.Show("Proceso finalizado.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Ends a verification run: the verify, mail and acuse buttons are
                        // re-enabled and verificar is cleared. When verificar is already false, no
                        // button is touched. SHOWMSSG and SHOWERROR repeat the same reset.
                        if (verificar) { barButtonItemVerificar.Enabled = true; verificar = false; bbEnviarMail.Enabled = true; barButtonItemAcuse.Enabled = true; Acuse = true; }
                        break;

                    case "HIDELOADING":
                        bEnableEvents = true;
                        // The only step that restores bEnableEvents to true; it also hides the
                        // splash that SHOWLOADING opened.
                        splash.Hide();
                        break;

                    case "SHOWMSSG":
                        // Shows the message the task sent and, like FINISHED, closes a
                        // verification run; this step does not set the progress bar or wait.
                        MessageBox.Show(e.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (verificar) { barButtonItemVerificar.Enabled = true; verificar = false; bbEnviarMail.Enabled = true; barButtonItemAcuse.Enabled = true; Acuse = true; }
                        break;

                    case "SHOWERROR":
                        // Same reset as SHOWMSSG, but the task's text is shown with the error
                        // icon.
                        MessageBox.Show(e.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (verificar) { barButtonItemVerificar.Enabled = true; verificar = false; bbEnviarMail.Enabled = true; barButtonItemAcuse.Enabled = true; Acuse = true; }
                        break;

                    case "LOADONGRIDINDIVIDUALINICIO":
                        // The table is kept in DTIndividual and bound to the
                        // grid, so both see the same rows.
                        DTIndividual = e.TableValue;
                        gridControlIndividual.DataSource = DTIndividual;

                        gridControlIndividual.RefreshDataSource();

                        // Groups are expanded before BestFitColumns, so column widths are measured
                        // on the visible detail rows. CreateImageColumnIndividual is called only
                        // after the new source is bound.
                        gridViewIndividual.ExpandAllGroups();
                        gridViewIndividual.BestFitColumns();
                        CreateImageColumnIndividual();
                        break;

                    case "CONTROLDATEVERIFICATION":
                        // StrValue is assigned as is; a null value shows as an empty label.
                        labelControlDateVerificacion.Text = e.StrValue;
                        break;

                    case "LOADFECHADESCARGA":
                        // The caption depends on TipoVerificacion: Completa shows the
                        // last-download caption, and every other verification type shows the
                        // list-update caption.
                        if (TipoVerificacion == VerificationType.Completa) { labelDescargaSAT.Text = "Ultima Descarga SAT:"; } else { labelDescargaSAT.Text = "Fecha de Actualizacion Listas SAT:"; }
                        // A null StrValue is replaced with an empty string here. The DOF and
                        // notification variants below assign StrValue directly.
                        LabelFechaDescargaSAT.Text = e.StrValue ?? "";
                        break;

                    case "LOADFORMAT":
                        // Art69 formats FECHAINICIALCORREGIDA, and every other article formats
                        // FECHASATPRESUNTOCORREGIDA. The loop checks that the field exists before
                        // indexing Columns by name, so a table without that column is left
                        // unformatted. The custom pattern yyyy/MM/dd shows year, month and day
                        // separated by slashes.
                        if (CurrentArticle == ArticleType.Art69)
                        {
                            foreach (GridColumn gc in gridViewIndividual.Columns)
                            {
                                if (gc.FieldName == "FECHAINICIALCORREGIDA")
                                {
                                    this.gridViewIndividual.Columns["FECHAINICIALCORREGIDA"].DisplayFormat.FormatString = "yyyy/MM/dd";
                                    this.gridViewIndividual.Columns["FECHAINICIALCORREGIDA"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                }
                            }
                        }
                        else
                        {
                            foreach (GridColumn gc in gridViewIndividual.Columns)
                            {
                                if (gc.FieldName == "FECHASATPRESUNTOCORREGIDA")
                                {
                                    this.gridViewIndividual.Columns["FECHASATPRESUNTOCORREGIDA"].DisplayFormat.FormatString = "yyyy/MM/dd";
                                    this.gridViewIndividual.Columns["FECHASATPRESUNTOCORREGIDA"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                }
                            }
                        }

                        // Existing grouping is cleared first so that a repeated LOADFORMAT does
                        // not leave old group levels. The grid is grouped only when both ORIGEN
                        // and TIPO columns exist; if either is missing, it stays ungrouped.
                        gridViewIndividual.ClearGrouping();
                        foreach (GridColumn gc in gridViewIndividual.Columns)
                        {
                            if (gc.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn gcs in gridViewIndividual.Columns)
                                {
                                    if (gcs.FieldName == "TIPO")
                                    {
                                        var origenColumn = gridViewIndividual.Columns["ORIGEN"];
                                        var tipoColumn = gridViewIndividual.Columns["TIPO"];
                                        // BeginSort and EndSort batch both GroupIndex changes into
                                        // one regrouping. ORIGEN becomes the outer level (0) and
                                        // TIPO the inner level (1).
                                        gridViewIndividual.BeginSort();
                                        origenColumn.GroupIndex = 0;
                                        tipoColumn.GroupIndex = 1;
                                        gridViewIndividual.EndSort();
                                        gridViewIndividual.ExpandAllGroups();
                                        // This break leaves only the inner loop; the outer loop
                                        // keeps scanning, but no other column is named ORIGEN, so
                                        // the grouping runs once.
                                        break;
                                    }
                                }
                            }

                        }
                        // The first RFC column found gets a footer count and a per-group count,
                        // both counting rows. The #.# pattern prints no digit for zero: a count of
                        // 12 shows as "Total: 12", and a count of 0 shows as "Total: " with
                        // nothing after it.
                        foreach (GridColumn gc in gridViewIndividual.Columns)
                        {
                            if (gc.FieldName == "RFC")
                            {
                                var gridColumnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                gridColumnSummaryItem1.FieldName = "RFC";
                                gridColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridColumnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewIndividual.Columns["RFC"].Summary.Add(gridColumnSummaryItem1);

                                DevExpress.XtraGrid.GridGroupSummaryItem gridGColumnSummaryItem1 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                gridGColumnSummaryItem1.FieldName = "RFC";
                                gridGColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridGColumnSummaryItem1.DisplayFormat = "Total = {0:#.#}";
                                this.gridViewIndividual.GroupSummary.Add(gridGColumnSummaryItem1);
                                break;
                            }
                        }

                        break;

                    case "IDBITACORA":
                        // The id is kept in the IdBitacora field; nothing else in this handler
                        // reads it.
                        IdBitacora = e.IntValue;
                        break;
                    case "LOADREPORTRPT":

                        // e.Obj must be a DataSet, or the cast throws into the outer catch.
                        // StrValue carries the report path. ShowDialog returns only after the
                        // viewer is closed, so this callback does not return until then.
                        ReportViewerForm newPresentation;
                        newPresentation = new ReportViewerForm();
                        newPresentation.ReportSource = (DataSet)e.Obj;
                        newPresentation.RPTPath = e.StrValue;
                        newPresentation.ShowDialog();
                        break;

                    case "BUTTONTEMP":
                        // e.Obj must be a BarSubItem, or the cast throws and
                        // the outer catch shows the error.
                        EstInvestbarSubItem = (BarSubItem)e.Obj;
                        break;

                    case "LOADONGRIDINDIVIDUALDOF":
                        // Same pattern as LOADONGRIDINDIVIDUALINICIO, applied to the DOF tab: the
                        // table is kept in DtDOF and bound to gridControlDOF, groups are expanded,
                        // columns are sized, and then the image-column helper for this grid runs.
                        DtDOF = e.TableValue;
                        gridControlDOF.DataSource = DtDOF;

                        gridControlDOF.RefreshDataSource();

                        gridViewDOF.ExpandAllGroups();
                        gridViewDOF.BestFitColumns();
                        CreateImageColumnDOFIndividual();
                        break;

                    case "LOADONGRIDINDIVIDUALNOT":
                        // Same pattern for the notifications tab, with the table kept in DtNot.
                        DtNot = e.TableValue;
                        gridControlNotificaciones.DataSource = DtNot;
                        gridControlNotificaciones.RefreshDataSource();

                        gridViewNotificaciones.ExpandAllGroups();
                        gridViewNotificaciones.BestFitColumns();
                        CreateImageColumnNOTIndividual();
                        break;

                    case "LOADFORMATDOF":
                        // Unlike LOADFORMAT, this step applies no date format. The ORIGEN/TIPO
                        // grouping check and the RFC count summaries are handled in the same pass
                        // over the columns.
                        gridViewDOF.ClearGrouping();
                        foreach (GridColumn gc in gridViewDOF.Columns)
                        {
                            if (gc.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn gcs in gridViewDOF.Columns)
                                {
                                    if (gcs.FieldName == "TIPO")
                                    {
                                        var origenColumn = gridViewDOF.Columns["ORIGEN"];
                                        var tipoColumn = gridViewDOF.Columns["TIPO"];
                                        gridViewDOF.BeginSort();
                                        origenColumn.GroupIndex = 0;
                                        tipoColumn.GroupIndex = 1;
                                        gridViewDOF.EndSort();
                                        gridViewDOF.ExpandAllGroups();
                                        // Exits only the TIPO search; the outer loop continues so
                                        // that the RFC column can still receive its summaries.
                                        break;
                                    }
                                }
                            }
                            if (gc.FieldName == "RFC")
                            {
                                var gridColumnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                gridColumnSummaryItem1.FieldName = "RFC";
                                gridColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridColumnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewDOF.Columns["RFC"].Summary.Add(gridColumnSummaryItem1);

                                DevExpress.XtraGrid.GridGroupSummaryItem gridGColumnSummaryItem1 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                gridGColumnSummaryItem1.FieldName = "RFC";
                                gridGColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridGColumnSummaryItem1.DisplayFormat = "Total = {0:#.#}";
                                this.gridViewDOF.GroupSummary.Add(gridGColumnSummaryItem1);
                            }
                        }
                        break;

                    case "LOADFORMATNOT":
                        // Same grouping and RFC summaries as LOADFORMATDOF, applied to the
                        // notifications grid.
                        gridViewNotificaciones.ClearGrouping();
                        foreach (GridColumn gc in gridViewNotificaciones.Columns)
                        {
                            if (gc.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn gcs in gridViewNotificaciones.Columns)
                                {
                                    if (gcs.FieldName == "TIPO")
                                    {
                                        var origenColumn = gridViewNotificaciones.Columns["ORIGEN"];
                                        var tipoColumn = gridViewNotificaciones.Columns["TIPO"];
                                        gridViewNotificaciones.BeginSort();
                                        origenColumn.GroupIndex = 0;
                                        tipoColumn.GroupIndex = 1;
                                        gridViewNotificaciones.EndSort();
                                        gridViewNotificaciones.ExpandAllGroups();
                                        break;
                                    }
                                }
                            }
                            if (gc.FieldName == "RFC")
                            {
                                var gridColumnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                gridColumnSummaryItem1.FieldName = "RFC";
                                gridColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridColumnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                this.gridViewNotificaciones.Columns["RFC"].Summary.Add(gridColumnSummaryItem1);

                                DevExpress.XtraGrid.GridGroupSummaryItem gridGColumnSummaryItem1 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                gridGColumnSummaryItem1.FieldName = "RFC";
                                gridGColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridGColumnSummaryItem1.DisplayFormat = "Total = {0:#.#}";
                                this.gridViewNotificaciones.GroupSummary.Add(gridGColumnSummaryItem1);

                            }
                        }
                        break;

                    case "LOADFECHADESCARGADOF":
                        // Uses the same rule as LOADFECHADESCARGA: Completa selects the
                        // last-download caption, and any other type selects the update-date
                        // caption.
                        if (TipoVerificacion == VerificationType.Completa) { LabelFechaDescargaDOF.Text = "Ultima Descarga DOF:"; } else { LabelFechaDescargaDOF.Text = "Fecha de Actualizacion Listas DOF:"; }
                        labelControlDateDescargaDOF.Text = e.StrValue;
                        break;

                    case "LOADFECHADESCARGANOT":
                        // Same caption rule for the notifications label; the date text below is
                        // assigned without a null check.
                        if (TipoVerificacion == VerificationType.Completa) { LabelFechaDescargaNOT.Text = "Ultima Descarga Notificaciones:"; } else { LabelFechaDescargaNOT.Text = "Fecha de Actualizacion Listas Notificaciones:"; }
                        labelControlDateDescargaNOT.Text = e.StrValue;
                        break;

                    case "LOADONGRIDRESUMEN":
                        // Builds a master-detail source. DtResumen becomes Tables[0] of a new
                        // DataSet, the resumen columns are cleared and recreated from it, and
                        // detail tables read from CLS_FuncionesBL_DAL are added and related to it.
                        // Binding Tables[0] lets the grid reach those tables through the DataSet
                        // relations.
                        DtResumen = e.TableValue;
                        gridViewResumen.Columns.Clear();

                        CreateColumn(gridViewResumen, DtResumen);
                        DataTable Art69 = new DataTable("Art69");
                        DataTable Art69B = new DataTable("Art69B");
                        DataTable DOF = new DataTable("DOF");
                        DataTable Notificaciones = new DataTable("Notificaciones");
                        DataSet dts = new DataSet();
                        // A DataTable can belong to only one DataSet. If e.TableValue is already
                        // in one, Add throws, the outer catch shows the message, and the resumen
                        // grid is not rebound.
                        dts.Tables.Add(DtResumen);
                        CLS_FuncionesBL_DAL funciones = new CLS_FuncionesBL_DAL();
                        // Detail tables are read with the system connection string from CONFIG on
                        // each LOADONGRIDRESUMEN step.
                        funciones.ConnectionString = CONFIG.SystemConnectionString;
                        // Art69 adds one detail table. Art69B adds up to three: Art69B, DOF and
                        // Notificaciones. Any other article type leaves the DataSet with the
                        // summary table only.
                        if (CurrentArticle == ArticleType.Art69)
                        {
                            Art69 = funciones.getArt69();
                            // A null result from the getter means the table and its relation are
                            // skipped, and the summary is still bound.
                            if (Art69 != null)
                            {
                                dts.Relations.Clear();
                                dts.Tables.Add(Art69);

                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];

                                try
                                {
                                    dts.Relations.Clear();
                                    parentColumns[0] = dts.Tables[0].Columns["RFC"];
                                    parentColumns[1] = dts.Tables[0].Columns["ORIGEN"];
                                    childColumns[0] = dts.Tables[1].Columns["RFC"];
                                    childColumns[1] = dts.Tables[1].Columns["ORIGEN"];
                                    // Parent and child are matched on the RFC plus ORIGEN pair.
                                    // With createConstraints set to false, no unique or
                                    // foreign-key constraint is created, so summary rows may
                                    // repeat a pair and detail rows may have no parent. A failure
                                    // while building the relation is caught, leaving the table in
                                    // the DataSet without a relation.
                                    DataRelation r = new DataRelation("Art69", parentColumns, childColumns, false);
                                    dts.Relations.Add(r);
                                }
                                catch (Exception ex) { }


                            }
                        }

                        if (CurrentArticle == ArticleType.Art69B)
                        {
                            int cont = 1;

                            // The Art69B table becomes Tables[1] whenever it is returned, and is
                            // related to the summary on the same RFC and ORIGEN pair.
                            Art69B = funciones.getArt69B();
                            if (Art69B != null)
                            {
                                dts.Tables.Add(Art69B);

                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];

                                parentColumns[0] = dts.Tables[0].Columns["RFC"];
                                parentColumns[1] = dts.Tables[0].Columns["ORIGEN"];
                                childColumns[0] = dts.Tables[1].Columns["RFC"];
                                childColumns[1] = dts.Tables[1].Columns["ORIGEN"];
                                cont++;
                                try
                                {
                                    DataRelation r = new DataRelation("Art69B", parentColumns, childColumns, false);
                                    dts.Relations.Add(r);
                                }
                                catch (Exception ex) { }
                            }


                            // The DOF table's position in the DataSet depends on what was added
                            // before it: Tables[1] if getArt69B returned null, otherwise
                            // Tables[2].
                            DOF = funciones.getDOF();
                            if (DOF != null)
                            {
                                dts.Tables.Add(DOF);

                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];

                                parentColumns[0] = dts.Tables[0].Columns["RFC"];
                                parentColumns[1] = dts.Tables[0].Columns["ORIGEN"];
                                // For that reason, the child columns are read from the DOF table
                                // itself rather than from a fixed DataSet index.
                                childColumns[0] = DOF.Columns["RFC"];
                                childColumns[1] = DOF.Columns["ORIGEN"];
                                cont++;
                                try
                                {
                                    DataRelation r = new DataRelation("DOF", parentColumns, childColumns, false);
                                    dts.Relations.Add(r);
                                }
                                catch (Exception ex) { }
                            }

                            // The same approach applies to Notificaciones, whose position can be
                            // anywhere from Tables[1] to Tables[3].
                            Notificaciones = funciones.getNotificaciones();
                            if (Notificaciones != null)
                            {
                                dts.Tables.Add(Notificaciones);

                                DataColumn[] parentColumns = new DataColumn[2];
                                DataColumn[] childColumns = new DataColumn[2];

                                parentColumns[0] = dts.Tables[0].Columns["RFC"];
                                parentColumns[1] = dts.Tables[0].Columns["ORIGEN"];
                                childColumns[0] = Notificaciones.Columns["RFC"];
                                childColumns[1] = Notificaciones.Columns["ORIGEN"];
                                cont++;
                                try
                                {
                                    DataRelation r = new DataRelation("Notificaciones", parentColumns, childColumns, false);
                                    dts.Relations.Add(r);
                                }
                                catch (Exception ex) { }
                            }


                        }
                        // Tables[0] is always DtResumen, because it was the first table added, so
                        // the grid is bound to the summary level.
                        gridControlResumen.DataSource = dts.Tables[0];
                        gridControlResumen.RefreshDataSource();

                        gridViewResumen.ExpandAllGroups();
                        // CreateImageColumnGeneral and CreateRule act on the freshly rebuilt view.
                        // BestFitColumns runs last, after both helpers have finished.
                        CreateImageColumnGeneral();
                        CreateRule(gridViewResumen);
                        gridViewResumen.BestFitColumns();
                        break;
                    case "UPDATEESTATUS":
                        // The step's StrValue is passed unchanged to UpdateEstatusGeneral69B.
                        UpdateEstatusGeneral69B(e.StrValue);
                        break;
                    case "LOADFORMATRESUMEN":
                        // The summary grid is grouped by a single level, ORIGEN, whenever that
                        // column exists; TIPO is not used here.
                        gridViewResumen.ClearGrouping();
                        foreach (GridColumn gc in gridViewResumen.Columns)
                        {
                            if (gc.FieldName == "ORIGEN")
                            {
                                foreach (GridColumn gcs in gridViewResumen.Columns)
                                {
                                    if (gcs.FieldName == "ORIGEN")
                                    {
                                        GridColumn origenColumn = gridViewResumen.Columns["ORIGEN"];
                                        gridViewResumen.BeginSort();
                                        origenColumn.GroupIndex = 0;
                                        gridViewResumen.EndSort();
                                        gridViewResumen.ExpandAllGroups();
                                        break;
                                    }
                                }
                            }
                            if (gc.FieldName == "RFC")
                            {
                                var gridColumnSummaryItem1 = new DevExpress.XtraGrid.GridColumnSummaryItem();
                                gridColumnSummaryItem1.FieldName = "RFC";
                                gridColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                gridColumnSummaryItem1.DisplayFormat = "Total: {0:#.#}";
                                // The footer count is added on every LOADFORMATRESUMEN step.
                                this.gridViewResumen.Columns["RFC"].Summary.Add(gridColumnSummaryItem1);

                                // Inicio lets the per-group count be added only once for as long
                                // as the flag stays true. After the first run, later steps add
                                // only the footer count.
                                if (!Inicio)
                                {
                                    DevExpress.XtraGrid.GridGroupSummaryItem gridGColumnSummaryItem1 = new DevExpress.XtraGrid.GridGroupSummaryItem();
                                    gridGColumnSummaryItem1.FieldName = "RFC";
                                    gridGColumnSummaryItem1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                    gridGColumnSummaryItem1.DisplayFormat = "Total = {0:#.#}";
                                    this.gridViewResumen.GroupSummary.Add(gridGColumnSummaryItem1);
                                    Inicio = true;
                                }

                            }
                        }
                        break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Opens the AuditaNET invoice subset filtered by the RFC and Origen of exactly one checked
        /// row. The checked row comes from the selection that belongs to the active tab.
        /// </summary>
        private void barButtonItemComprobantesAuditaNET_ItemClick(object sender, ItemClickEventArgs e)
        {
            CLS_SatelliteBAL satelitBAL = new CLS_SatelliteBAL();
            // A null result means the satellite is not available. In that case a message is shown
            // and the checks on the SAT, DOF and notification tabs are cleared; the summary
            // selection is left unchanged.
            if (satelitBAL.GetSatellite("AuditaNET") != null)
            {
                CLS_SubSet subset = new CLS_SubSet();

                // The subset configuration is looked up by name. When it is missing, the user is
                // asked to run the CHK BlackLists process instead.
                CLS_SubsetInfo subsetInfo = subset.GetSubSetConfiguration("SubSetFactByPagosAuditaNET_LN");
                if (subsetInfo != null)
                {
                    // Describes the option to run: a SUBSET element opened as a form. Its
                    // parameter template names FILTER_PARM01 and FILTER_PARM02, the same keys the
                    // Hashtable below is filled with. OptionTypeId ties it to the subset found
                    // above.
                    CLS_ButtonInfo Button1 = new CLS_ButtonInfo();
                    Button1.MinetraOptionType = CLS_OptionTypeInfo.eMinetraElement.SUBSET;
                    Button1.MinetraParameters = "FILTER_PARM01=&RFC;FILTER_PARM02=&ORIGEN";
                    Button1.Description = "Visualizar facturas de RFC";
                    Button1.Enabled = true;
                    Button1.Id = 10000;
                    Button1.IdConfiguracion = 1;
                    Button1.OptionTypeId = subsetInfo.Id.ToString();
                    Button1.Order = 1;
                    Button1.ProcessType = CLS_ButtonInfo.eType.OPEN_FORM;
                    Button1.ProgramName = "Subset_F_AuditaNET";
                    Button1.ProgramSectionName = "";
                    Button1.Prompt = "FacturaxRFC_AuditaNET";
                    CLS_Process proce = new CLS_Process();
                    // The active tab decides which selection is read: SAT uses the individual
                    // selection, DOF and Not use their own, and any other tab falls back to the
                    // summary selection.
                    if (xtraTabControl.SelectedTabPage == xtraTabPageSAT)
                    {
                        // A null selection and any count other than one lead to the same
                        // single-RFC message. For example, zero or two checked rows show the
                        // message, and exactly one checked row runs the process.
                        if (TempGridCheckMarkSelectionIndividual == null)
                        {
                            MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            Hashtable parametros = new Hashtable();
                            if (TempGridCheckMarkSelectionIndividual.SelectedCount == 1)
                            {
                                // The value comes from the first checked row. "Origen" still finds
                                // a column named ORIGEN, because DataTable column lookup by name
                                // falls back to a case-insensitive match.
                                parametros.Add("FILTER_PARM01", (TempGridCheckMarkSelectionIndividual.GetSelectedRow(0) as DataRowView)["RFC"].ToString());
                                parametros.Add("FILTER_PARM02", (TempGridCheckMarkSelectionIndividual.GetSelectedRow(0) as DataRowView)["Origen"].ToString());
                                proce.ExecuteProcess(Button1, parametros);
                            }
                            else
                            {
                                MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                    else if (xtraTabControl.SelectedTabPage == xtraTabPageDOF)
                    {
                        if (TempGridCheckMarkSelectionDOFIndividual == null)
                        {
                            MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            Hashtable parametros = new Hashtable();
                            if (TempGridCheckMarkSelectionDOFIndividual.SelectedCount == 1)
                            {
                                // Same extraction for the DOF tab: RFC and Origen of the single
                                // checked row fill both filter keys before the process runs.
                                parametros.Add("FILTER_PARM01", (TempGridCheckMarkSelectionDOFIndividual.GetSelectedRow(0) as DataRowView)["RFC"].ToString());
                                parametros.Add("FILTER_PARM02", (TempGridCheckMarkSelectionDOFIndividual.GetSelectedRow(0) as DataRowView)["Origen"].ToString());
                                proce.ExecuteProcess(Button1, parametros);
                            }
                            else
                            {
                                MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }

                    }
                    else if (xtraTabControl.SelectedTabPage == xtraTabPageNot)
                    {
                        if (TempGridCheckMarkSelectionNOTIndividual == null)
                        {
                            MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            Hashtable parametros = new Hashtable();
                            if (TempGridCheckMarkSelectionNOTIndividual.SelectedCount == 1)
                            {
                                // Same extraction for the notifications tab.
                                parametros.Add("FILTER_PARM01", (TempGridCheckMarkSelectionNOTIndividual.GetSelectedRow(0) as DataRowView)["RFC"].ToString());
                                parametros.Add("FILTER_PARM02", (TempGridCheckMarkSelectionNOTIndividual.GetSelectedRow(0) as DataRowView)["Origen"].ToString());
                                proce.ExecuteProcess(Button1, parametros);
                            }
                            else
                            {
                                MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }

                    }
                    else
                    {
                        if (TempGridCheckMarkSelectionGeneral == null)
                        {
                            MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            Hashtable parametros = new Hashtable();
                            if (TempGridCheckMarkSelectionGeneral.SelectedCount == 1)
                            {
                                // Same extraction for the summary selection, used for every tab
                                // not matched above.
                                parametros.Add("FILTER_PARM01", (TempGridCheckMarkSelectionGeneral.GetSelectedRow(0) as DataRowView)["RFC"].ToString());
                                parametros.Add("FILTER_PARM02", (TempGridCheckMarkSelectionGeneral.GetSelectedRow(0) as DataRowView)["Origen"].ToString());
                                proce.ExecuteProcess(Button1, parametros);
                            }
                            else
                            {
                                MessageBox.Show("Solo se puede seleccionar un RFC ala vez", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }

                    }
                }
                else
                {
                    MessageBox.Show("No se encuentra el subconjunto, favor de ejecutar el CHK BlackLists.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show("No se encuentra instalado AuditaNET", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The ?. calls skip any selection that is still null, so clearing works even on
                // tabs that were never loaded.
                TempGridCheckMarkSelectionIndividual?.ClearSelection();
                TempGridCheckMarkSelectionDOFIndividual?.ClearSelection();
                TempGridCheckMarkSelectionNOTIndividual?.ClearSelection();
            }
        }
    }
}
