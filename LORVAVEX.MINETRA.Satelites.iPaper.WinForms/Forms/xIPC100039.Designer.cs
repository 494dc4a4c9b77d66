namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100039
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemExcluir = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIncluir = new DevExpress.XtraBars.BarButtonItem();
            this.panelFiltro = new System.Windows.Forms.Panel();
            this.labelMotivo = new System.Windows.Forms.Label();
            this.textBoxMotivo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemExcluir,
            this.barButtonItemIncluir});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.gridControl1);
            this.ClientPanel.Controls.Add(this.panelFiltro);
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            // panelFiltro
            this.panelFiltro.Controls.Add(this.labelMotivo);
            this.panelFiltro.Controls.Add(this.textBoxMotivo);
            this.panelFiltro.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFiltro.Height = 42;
            this.labelMotivo.AutoSize = true;
            this.labelMotivo.Location = new System.Drawing.Point(12, 15);
            this.labelMotivo.Text = "Motivo";
            this.textBoxMotivo.Location = new System.Drawing.Point(160, 12);
            this.textBoxMotivo.Size = new System.Drawing.Size(400, 20);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemExcluir);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemIncluir);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemExcluir
            this.barButtonItemExcluir.Caption = "Excluir";
            this.barButtonItemExcluir.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemExcluir.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExcluir_ItemClick);
            // barButtonItemIncluir
            this.barButtonItemIncluir.Caption = "Quitar Exclusión";
            this.barButtonItemIncluir.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemIncluir.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemIncluir_ItemClick);
            // xIPC100039
            this.ClientSize = new System.Drawing.Size(727, 458);
            this.Name = "xIPC100039";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Excluir NC de Interfase SAP";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xIPC100039_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExcluir;
        private DevExpress.XtraBars.BarButtonItem barButtonItemIncluir;
        private System.Windows.Forms.Panel panelFiltro;
        private System.Windows.Forms.Label labelMotivo;
        private System.Windows.Forms.TextBox textBoxMotivo;
    }
}
