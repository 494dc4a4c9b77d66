namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100032
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemConsultar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemGuardar = new DevExpress.XtraBars.BarButtonItem();
            this.panelFiltro = new System.Windows.Forms.Panel();
            this.labelRFC = new System.Windows.Forms.Label();
            this.textBoxRFC = new System.Windows.Forms.TextBox();
            this.labelDoctoPago = new System.Windows.Forms.Label();
            this.textBoxDoctoPago = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemConsultar,
            this.barButtonItemGuardar});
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
            this.panelFiltro.Controls.Add(this.labelRFC);
            this.panelFiltro.Controls.Add(this.textBoxRFC);
            this.panelFiltro.Controls.Add(this.labelDoctoPago);
            this.panelFiltro.Controls.Add(this.textBoxDoctoPago);
            this.panelFiltro.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFiltro.Height = 72;
            this.labelRFC.AutoSize = true;
            this.labelRFC.Location = new System.Drawing.Point(12, 15);
            this.labelRFC.Text = "RFC Proveedor";
            this.textBoxRFC.Location = new System.Drawing.Point(160, 12);
            this.textBoxRFC.Size = new System.Drawing.Size(400, 20);
            this.labelDoctoPago.AutoSize = true;
            this.labelDoctoPago.Location = new System.Drawing.Point(12, 45);
            this.labelDoctoPago.Text = "Documento de Pago";
            this.textBoxDoctoPago.Location = new System.Drawing.Point(160, 42);
            this.textBoxDoctoPago.Size = new System.Drawing.Size(400, 20);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemConsultar);
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemGuardar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemConsultar
            this.barButtonItemConsultar.Caption = "Consultar";
            this.barButtonItemConsultar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemConsultar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemConsultar_ItemClick);
            // barButtonItemGuardar
            this.barButtonItemGuardar.Caption = "Guardar";
            this.barButtonItemGuardar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemGuardar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemGuardar_ItemClick);
            // xIPC100032
            this.ClientSize = new System.Drawing.Size(727, 458);
            this.Name = "xIPC100032";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modificar Registros de Interfase SAP";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.xIPC100032_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemConsultar;
        private DevExpress.XtraBars.BarButtonItem barButtonItemGuardar;
        private System.Windows.Forms.Panel panelFiltro;
        private System.Windows.Forms.Label labelRFC;
        private System.Windows.Forms.TextBox textBoxRFC;
        private System.Windows.Forms.Label labelDoctoPago;
        private System.Windows.Forms.TextBox textBoxDoctoPago;
    }
}
