namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100024
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemConsultar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDetalles = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEliminar = new DevExpress.XtraBars.BarButtonItem();
            this.panelFiltro = new System.Windows.Forms.Panel();
            this.labelArchivo = new System.Windows.Forms.Label();
            this.textBoxArchivo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemConsultar,
            this.barButtonItemDetalles,
            this.barButtonItemEliminar});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.gridControl1);
            this.ClientPanel.Controls.Add(this.gridControl2);
            this.ClientPanel.Controls.Add(this.panelFiltro);
            // gridControl1
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            // gridControl2
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridControl2.Height = 200;
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            // panelFiltro
            this.panelFiltro.Controls.Add(this.labelArchivo);
            this.panelFiltro.Controls.Add(this.textBoxArchivo);
            this.panelFiltro.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFiltro.Height = 42;
            this.labelArchivo.AutoSize = true;
            this.labelArchivo.Location = new System.Drawing.Point(12, 15);
            this.labelArchivo.Text = "Archivo";
            this.textBoxArchivo.Location = new System.Drawing.Point(160, 12);
            this.textBoxArchivo.Size = new System.Drawing.Size(400, 20);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemConsultar);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemDetalles);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemEliminar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemConsultar
            this.barButtonItemConsultar.Caption = "Consultar";
            this.barButtonItemConsultar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemConsultar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemConsultar_ItemClick);
            // barButtonItemDetalles
            this.barButtonItemDetalles.Caption = "Detalles";
            this.barButtonItemDetalles.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemDetalles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDetalles_ItemClick);
            // barButtonItemEliminar
            this.barButtonItemEliminar.Caption = "Eliminar";
            this.barButtonItemEliminar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemEliminar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemEliminar_ItemClick);
            // xIPC100024
            this.ClientSize = new System.Drawing.Size(727, 458);
            this.Name = "xIPC100024";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bitácora de Registros";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xIPC100024_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemConsultar;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDetalles;
        private DevExpress.XtraBars.BarButtonItem barButtonItemEliminar;
        private System.Windows.Forms.Panel panelFiltro;
        private System.Windows.Forms.Label labelArchivo;
        private System.Windows.Forms.TextBox textBoxArchivo;
    }
}
