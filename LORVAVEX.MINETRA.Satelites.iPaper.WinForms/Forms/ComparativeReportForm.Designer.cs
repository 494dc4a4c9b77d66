namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class ComparativeReportForm
    {
        /// <summary>
        /// Dispose está en ComparativeReportForm.Methods.cs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.ReporteComparativogridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemResumen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportar2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEnviarCorreos = new DevExpress.XtraBars.BarButtonItem();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::LORVAVEX.MINETRA.WinForms.WaitForm1), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemResumen,
            this.barButtonItemPreview,
            this.barButtonItemExportar2,
            this.barButtonItem2,
            this.barButtonItemEnviarCorreos});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.gridControl1);
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.ReporteComparativogridView;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ReporteComparativogridView});
            // ReporteComparativogridView
            this.ReporteComparativogridView.GridControl = this.gridControl1;
            this.ReporteComparativogridView.OptionsView.ColumnAutoWidth = false;
            this.ReporteComparativogridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.ReporteComparativogridView_RowStyle);
            this.ReporteComparativogridView.PrintInitialize += new DevExpress.XtraGrid.Views.Base.PrintInitializeEventHandler(this.ReporteComparativogridView_PrintInitialize);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemResumen);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemPreview);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemExportar2);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItem2);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemEnviarCorreos);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemResumen
            this.barButtonItemResumen.Caption = "Resumen";
            this.barButtonItemResumen.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemResumen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemResumen_ItemClick);
            // barButtonItemPreview
            this.barButtonItemPreview.Caption = "Vista Previa";
            this.barButtonItemPreview.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPreview_ItemClick);
            // barButtonItemExportar2
            this.barButtonItemExportar2.Caption = "Exportar a Excel";
            this.barButtonItemExportar2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemExportar2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportar2_ItemClick);
            // barButtonItem2
            this.barButtonItem2.Caption = "Exportar a CSV";
            this.barButtonItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // barButtonItemEnviarCorreos
            this.barButtonItemEnviarCorreos.Caption = "Enviar correos";
            this.barButtonItemEnviarCorreos.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemEnviarCorreos.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemEnviarCorreos_ItemClick);
            // splashScreenManager1
            this.splashScreenManager1.ClosingDelay = 500;
            // ComparativeReportForm
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Name = "ComparativeReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reporte de Complementos de Pagos AP";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ComparativeReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView ReporteComparativogridView;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemResumen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPreview;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExportar2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemEnviarCorreos;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
    }
}
