/*
 * Shows payment rows in a pivot by month and supplier, and opens detail lists from it. The caller
 * fills DtPrin, DetailTable, ClaveFiltro and SplashManager before the form loads. Load binds
 * DtPrin to the pivot and closes the caller's wait form. A cell double-click or the ribbon button
 * filters DetailTable, copies the matches into dt and shows them grouped in a modal DetailForm.
 * The inherited bEnableEvents flag keeps those two handlers and the Excel export from running over
 * each other.
 */
using DevExpress.XtraPivotGrid;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL.CONFIG;

namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    /// <summary>
    /// Pivot of DtPrin by month and supplier; the drill-downs read DetailTable rows whose
    /// Definicion equals ClaveFiltro.
    /// </summary>
    public class SupplierDetailsForm : eBookGeneralRibbonForm
    {
        /// <summary>
        /// Holds the detail rows copied by the most recent drill-down; each drill-down replaces it
        /// before handing it to DetailForm as its DtPrin.
        /// </summary>
        DataTable dt;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExportar;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        internal DevExpress.Utils.ImageCollection LargeImageCollection;
        private DevExpress.XtraPivotGrid.PivotGridControl ResultpivotGridControl;
        private DevExpress.XtraPivotGrid.PivotGridField MespivotGridField;
        private DevExpress.XtraPivotGrid.PivotGridField ProveedorpivotGridField;
        private DevExpress.XtraPivotGrid.PivotGridField DoctopivotGridField;
        private DevExpress.XtraPivotGrid.PivotGridField SumaMontopivotGridField;
        private DevExpress.XtraBars.BarButtonItem TodosbarButtonItem;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.ToolTip toolTip1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraPivotGrid.PivotGridField NumProveedorpivotGridField;

        public SupplierDetailsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// DtPrin needs the columns Mes, NumeroProveedor, Nombre, DoctodePago39 and MontoMN that
        /// the pivot fields are bound to.
        /// </summary>
        public DataTable DtPrin { get; set; }
        /// <summary>
        /// DetailTable needs a Definicion and a Nombre column for the drill-down filters.
        /// </summary>
        public DataTable DetailTable { get; set; }
        /// <summary>
        /// Appears in this window's title and in each detail form's title, and is the value
        /// compared with DetailTable's Definicion column.
        /// </summary>
        public string ClaveFiltro { get; set; }
        /// <summary>
        /// Supplied by the caller and used only at load; the drill-downs use this form's own
        /// splashScreenManager1 instead.
        /// </summary>
        public DevExpress.XtraSplashScreen.SplashScreenManager SplashManager { get; set; }
        /// <summary>
        /// SplashManager must be assigned before the form loads, because its wait form is closed
        /// here.
        /// </summary>
        private void SupplierDetailsForm_Load(object sender, EventArgs e)
        {
            // ProjectName comes from the statically imported CONFIG class; with ClaveFiltro
            // "Pagos" the title starts " Detalles De Pagos Por Proveedores (".
            this.Text = " Detalles De " + ClaveFiltro + " Por Proveedores (" + ProjectName + ")";
            if (SplashManager.IsSplashFormVisible)
            {
                SplashManager.CloseWaitForm();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            // Turning the guard on here is what lets the double-click, ribbon and export handlers
            // run, since each checks it before doing anything.
            bEnableEvents = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            FormNameBarStaticItem.Caption = this.Name;
            // Binding happens at load so DtPrin can be set after construction; the pivot then
            // counts DoctodePago39 and totals MontoMN per month and supplier.
            ResultpivotGridControl.DataSource = DtPrin;
        }

        /// <summary>
        /// Builds one detail list covering all suppliers, grouped by supplier name, month and
        /// payment document.
        /// </summary>
        private void TodosbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var focusedCell = ResultpivotGridControl.Cells.GetFocusedCellInfo();
            string ClaveIdentificacion = string.Empty;

            try
            {
                // bEnableEvents blocks re-entry while a detail list is being built or shown, so
                // both the normal path and the catch block must set it back to true or the form
                // stops reacting.
                if (bEnableEvents)
                {
                    bEnableEvents = false; this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    if (!splashScreenManager1.IsSplashFormVisible)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        splashScreenManager1.ShowWaitForm();
                        splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                        // DoEvents lets the wait form paint before the filtering blocks the UI
                        // thread.
                        System.Windows.Forms.Application.DoEvents();
                    }

                    ResultpivotGridControl.GetFieldValue(focusedCell.RowField, focusedCell.RowIndex);

                    // Single quotes are doubled to fit DataTable.Select filter syntax, so a key
                    // like O'Brien becomes 'O''Brien'; a null ClaveFiltro is matched as an empty
                    // string.
                    DataRow[] dr = DetailTable.Select(string.Format("Definicion='{0}'", (ClaveFiltro ?? string.Empty).Replace("'", "''")));

                    var frm = new DetailForm();
                    // Clone copies only the schema, so ImportRow fills a separate table with
                    // DetailTable's columns, and DetailTable itself is left unchanged.
                    dt = DetailTable.Clone();
                    // Used only for the progress text in the wait form.
                    int iconteo = 0;
                    foreach (DataRow r in dr)
                    {
                        iconteo++;
                        splashScreenManager1.SetWaitFormCaption(string.Format("R. Detallado de {0} de Todos los Proveedor...", ClaveIdentificacion));
                        // Shows progress such as "Verificando 3 de 40" for 40 matching rows.
                        splashScreenManager1.SetWaitFormDescription("Verificando " + iconteo.ToString() + " de " + dr.Length.ToString());

                         dt.ImportRow(r);
                    }

                    frm.SplashManager = splashScreenManager1;
                    frm.ClaveFiltro = ClaveFiltro + " De Todos Proveedores";
                    frm.DtPrin = dt;
                    var colMes = frm.gridViewDetalles.Columns["Mes"];
                    var colNombre = frm.gridViewDetalles.Columns["Nombre"];
                    var colDocto = frm.gridViewDetalles.Columns["DoctodePago39"];
                    // BeginSort and EndSort make the view regroup once instead of once per
                    // GroupIndex assignment; the names must match columns in DetailForm's
                    // gridViewDetalles.
                    frm.gridViewDetalles.BeginSort();
                    // Clearing first drops any grouping the detail view already had, so only the
                    // three levels set below apply.
                    frm.gridViewDetalles.ClearGrouping();
                    // Rows are grouped by supplier name, then month, then payment document.
                    colNombre.GroupIndex = 0;
                    colMes.GroupIndex = 1;
                    colDocto.GroupIndex = 2;
                    frm.gridViewDetalles.EndSort();
                    // Expanding every group shows all imported rows at once instead of collapsed
                    // group headers.
                    frm.gridViewDetalles.ExpandAllGroups();

                    // ShowDialog blocks until the detail form closes, and the guard stays false
                    // the whole time.
                    frm.ShowDialog();
                    // ShowDialog does not dispose the form when it closes, so it is disposed here.
                    frm.Dispose();

                    // The wait form is passed on as SplashManager, so it is closed here only if it is still
                    // visible on return.
                    if (splashScreenManager1.IsSplashFormVisible)
                    {
                        splashScreenManager1.CloseWaitForm();
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    bEnableEvents = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                if (splashScreenManager1.IsSplashFormVisible)
                {
                    splashScreenManager1.CloseWaitForm();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                bEnableEvents = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                // The full exception text is shown only after the guard and cursor are restored,
                // so the form is usable again once the box closes.
                MessageBox.Show(ex.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void barButtonItemExportar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same guard as the drill-downs, so an export cannot start while a detail list is
            // being built or is open.
            if (bEnableEvents)
            {
                bEnableEvents = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Exports the pivot control itself, not DtPrin.
                CLS_Excel.ExportAndOpenExcelFile(ResultpivotGridControl);
                bEnableEvents = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Builds a detail list for the supplier in the focused row. The filter uses the row
        /// field's own column, so a click on a Nombre row matches by name and a click on a
        /// NumeroProveedor row matches by number.
        /// </summary>
        private void ResultpivotGridControl_CellDoubleClick(object sender, PivotCellEventArgs e)
        {
            var focusedCell = ResultpivotGridControl.Cells.GetFocusedCellInfo();
            // The handler returns before the guard is cleared, so nothing needs to be reset on
            // this path.
            if (focusedCell.RowField == null) return;
            try
            {
                if (bEnableEvents)
                {
                    bEnableEvents = false; this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    if (!splashScreenManager1.IsSplashFormVisible)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        splashScreenManager1.ShowWaitForm();
                        splashScreenManager1.SetWaitFormCaption("Por favor espere...");
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // The value of the focused row field is matched against that field's column
                    // (NumeroProveedor or Nombre) in the filter below.
                    object ClaveIdentificacion = ResultpivotGridControl.GetFieldValue(focusedCell.RowField, focusedCell.RowIndex);

                    // CopyToDataTable throws when no rows match, so an empty selection ends in the
                    // catch block and its error box rather than in an empty detail list.
                    DataRow[] dr = DetailTable.Select(string.Format("Definicion='{0}' and {2}='{1}'", (ClaveFiltro ?? string.Empty).Replace("'", "''"), ClaveIdentificacion.ToString().Replace("'", "''"), focusedCell.RowField.FieldName));

                    var frm = new DetailForm();
                    // The new table takes its columns from the matched rows' table, so DetailForm
                    // gets the same schema as DetailTable.
                    dt = dr.CopyToDataTable();

                    frm.SplashManager = splashScreenManager1;
                    // With ClaveFiltro "Pagos" and supplier value 1045, the detail title is "Pagos
                    // Del Proveedor: 1045".
                    frm.ClaveFiltro = ClaveFiltro + " Del Proveedor: " + ClaveIdentificacion.ToString();
                    frm.DtPrin = dt;
                    var colMes = frm.gridViewDetalles.Columns["Mes"];
                    var colDocto = frm.gridViewDetalles.Columns["DoctodePago39"];
                    frm.gridViewDetalles.BeginSort();
                    frm.gridViewDetalles.ClearGrouping();
                    // Only month and payment document are grouped, because every row here already
                    // shares the clicked supplier value.
                    colMes.GroupIndex = 0;
                    colDocto.GroupIndex = 1;
                    frm.gridViewDetalles.EndSort();
                    frm.gridViewDetalles.ExpandAllGroups();

                    frm.ShowDialog();
                    frm.Dispose();

                    if (splashScreenManager1.IsSplashFormVisible)
                    {
                        splashScreenManager1.CloseWaitForm();
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                    bEnableEvents = true;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                if (splashScreenManager1.IsSplashFormVisible)
                {
                    splashScreenManager1.CloseWaitForm();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                bEnableEvents = true;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(ex.ToString(), "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// components holds the image collection and tooltip created in InitializeComponent; the
        /// base form's own disposal runs afterwards either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the ribbon page with the export and all-suppliers buttons, and the pivot fields.
        /// Mes runs across the columns. NumeroProveedor, then Nombre, run down the rows, both
        /// sorted descending. In the data area DoctodePago39 is counted and MontoMN is formatted as
        /// currency. Column totals are hidden, and the wait form is given a 500 ms closing delay.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem1 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem2 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupplierDetailsForm));
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemExportar = new DevExpress.XtraBars.BarButtonItem();
            this.TodosbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.LargeImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.ResultpivotGridControl = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.MespivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.NumProveedorpivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.ProveedorpivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.DoctopivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.SumaMontopivotGridField = new DevExpress.XtraPivotGrid.PivotGridField();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::LORVAVEX.MINETRA.WinForms.WaitForm1), true, true);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultpivotGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemExportar,
            this.TodosbarButtonItem});
            this.RibbonControl.LargeImages = this.LargeImageCollection;
            this.RibbonControl.MaxItemId = 11;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Size = new System.Drawing.Size(968, 130);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.layoutControl1);
            this.ClientPanel.Location = new System.Drawing.Point(0, 130);
            this.ClientPanel.Size = new System.Drawing.Size(968, 463);
            // 
            // GeneralSmallImageCollection
            // 
            this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "exit_24_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "user_32.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "win_32_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "Help.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "1412975925_Revert.png");
            // 
            // ribbonPageHerramientas
            // 
            this.ribbonPageHerramientas.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupOpciones});
            this.ribbonPageHerramientas.Name = "ribbonPageHerramientas";
            this.ribbonPageHerramientas.Text = "Herramientas";
            // 
            // ribbonPageGroupOpciones
            // 
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemExportar);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.TodosbarButtonItem);
            this.ribbonPageGroupOpciones.Name = "ribbonPageGroupOpciones";
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // 
            // barButtonItemExportar
            // 
            this.barButtonItemExportar.Caption = "Exportar a Excel";
            this.barButtonItemExportar.Id = 9;
            this.barButtonItemExportar.ImageOptions.LargeImageIndex = 1;
            this.barButtonItemExportar.Name = "barButtonItemExportar";
            this.barButtonItemExportar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem1.Text = "Exportar a Excel";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Exportar la vista actual a una hoja de excel";
            toolTipTitleItem2.LeftIndent = 6;
            toolTipTitleItem2.Text = "Contoso Systems";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            superToolTip1.Items.Add(toolTipSeparatorItem1);
            superToolTip1.Items.Add(toolTipTitleItem2);
            this.barButtonItemExportar.SuperTip = superToolTip1;
            this.barButtonItemExportar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportar_ItemClick);
            // 
            // TodosbarButtonItem
            // 
            this.TodosbarButtonItem.Caption = "Ver Todas los Proveedores";
            this.TodosbarButtonItem.Id = 10;
            this.TodosbarButtonItem.ImageOptions.LargeImageIndex = 0;
            this.TodosbarButtonItem.Name = "TodosbarButtonItem";
            this.TodosbarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipTitleItem3.Text = "Ver Todas las Empresas";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Genera un reporte de todos los proveedores y sus complementos de Pagos AP";
            toolTipTitleItem4.LeftIndent = 6;
            toolTipTitleItem4.Text = "Contoso Systems";
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem2);
            superToolTip2.Items.Add(toolTipSeparatorItem2);
            superToolTip2.Items.Add(toolTipTitleItem4);
            this.TodosbarButtonItem.SuperTip = superToolTip2;
            this.TodosbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.TodosbarButtonItem_ItemClick);
            // 
            // LargeImageCollection
            // 
            this.LargeImageCollection.ImageSize = new System.Drawing.Size(32, 32);
            this.LargeImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("LargeImageCollection.ImageStream")));
            this.LargeImageCollection.Images.SetKeyName(0, "Reports-icon.png");
            this.LargeImageCollection.Images.SetKeyName(1, "excel.png");
            this.LargeImageCollection.Images.SetKeyName(2, "PDF.png");
            this.LargeImageCollection.Images.SetKeyName(3, "Notificar.png");
            // 
            // ResultpivotGridControl
            // 
            this.ResultpivotGridControl.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.MespivotGridField,
            this.NumProveedorpivotGridField,
            this.ProveedorpivotGridField,
            this.DoctopivotGridField,
            this.SumaMontopivotGridField});
            this.ResultpivotGridControl.Location = new System.Drawing.Point(2, 2);
            this.ResultpivotGridControl.Name = "ResultpivotGridControl";
            this.ResultpivotGridControl.OptionsView.ShowColumnTotals = false;
            this.ResultpivotGridControl.Size = new System.Drawing.Size(964, 441);
            this.ResultpivotGridControl.TabIndex = 13;
            this.toolTip1.SetToolTip(this.ResultpivotGridControl, "Haga doble click sobre la linea a la derecha del proveedor que desea visualizar.");
            this.ResultpivotGridControl.CellDoubleClick += new DevExpress.XtraPivotGrid.PivotCellEventHandler(this.ResultpivotGridControl_CellDoubleClick);
            // 
            // MespivotGridField
            // 
            this.MespivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.MespivotGridField.AreaIndex = 0;
            this.MespivotGridField.Caption = "Mes";
            this.MespivotGridField.FieldName = "Mes";
            this.MespivotGridField.Name = "MespivotGridField";
            this.MespivotGridField.Options.AllowEdit = false;
            this.MespivotGridField.Options.ReadOnly = true;
            // 
            // NumProveedorpivotGridField
            // 
            this.NumProveedorpivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.NumProveedorpivotGridField.AreaIndex = 0;
            this.NumProveedorpivotGridField.FieldName = "NumeroProveedor";
            this.NumProveedorpivotGridField.Name = "NumProveedorpivotGridField";
            this.NumProveedorpivotGridField.Options.AllowEdit = false;
            this.NumProveedorpivotGridField.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
            // 
            // ProveedorpivotGridField
            // 
            this.ProveedorpivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.ProveedorpivotGridField.AreaIndex = 1;
            this.ProveedorpivotGridField.Caption = "Proveedor";
            this.ProveedorpivotGridField.FieldName = "Nombre";
            this.ProveedorpivotGridField.Name = "ProveedorpivotGridField";
            this.ProveedorpivotGridField.Options.AllowEdit = false;
            this.ProveedorpivotGridField.Options.ReadOnly = true;
            this.ProveedorpivotGridField.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
            this.ProveedorpivotGridField.Width = 200;
            // 
            // DoctopivotGridField
            // 
            this.DoctopivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.DoctopivotGridField.AreaIndex = 0;
            this.DoctopivotGridField.Caption = "Cuenta de Docto de Pago(39)";
            this.DoctopivotGridField.CellFormat.FormatString = "{0:N0}";
            this.DoctopivotGridField.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.DoctopivotGridField.FieldName = "DoctodePago39";
            this.DoctopivotGridField.Name = "DoctopivotGridField";
            this.DoctopivotGridField.Options.AllowEdit = false;
            this.DoctopivotGridField.Options.ReadOnly = true;
            this.DoctopivotGridField.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
            this.DoctopivotGridField.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Count;
            this.DoctopivotGridField.Width = 164;
            // 
            // SumaMontopivotGridField
            // 
            this.SumaMontopivotGridField.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.SumaMontopivotGridField.AreaIndex = 1;
            this.SumaMontopivotGridField.Caption = "Suma de Monto MN";
            this.SumaMontopivotGridField.CellFormat.FormatString = "{0:c2}";
            this.SumaMontopivotGridField.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SumaMontopivotGridField.FieldName = "MontoMN";
            this.SumaMontopivotGridField.Name = "SumaMontopivotGridField";
            this.SumaMontopivotGridField.Options.AllowEdit = false;
            this.SumaMontopivotGridField.Options.ReadOnly = true;
            this.SumaMontopivotGridField.SortOrder = DevExpress.XtraPivotGrid.PivotSortOrder.Descending;
            this.SumaMontopivotGridField.Width = 126;
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.ResultpivotGridControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(968, 463);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(2, 447);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(477, 14);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 14;
            this.labelControl1.Text = "Haga doble click sobre la linea a la derecha del proveedor que desea visualizar.";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(968, 463);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ResultpivotGridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(968, 445);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 445);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(968, 18);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // SupplierDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(968, 624);
            this.Name = "SupplierDetailsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Detalles por Empresa";
            this.Load += new System.EventHandler(this.SupplierDetailsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultpivotGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
