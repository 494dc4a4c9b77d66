namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100037
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemGuardar = new DevExpress.XtraBars.BarButtonItem();
            this.panelDatos = new System.Windows.Forms.Panel();
            this.labelNumProveedor = new System.Windows.Forms.Label();
            this.textBoxNumProveedor = new System.Windows.Forms.TextBox();
            this.labelRFC = new System.Windows.Forms.Label();
            this.textBoxRFC = new System.Windows.Forms.TextBox();
            this.labelProveedor = new System.Windows.Forms.Label();
            this.textBoxProveedor = new System.Windows.Forms.TextBox();
            this.labelMotivo = new System.Windows.Forms.Label();
            this.textBoxMotivo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            this.SuspendLayout();
            // RibbonControl
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemGuardar});
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageHerramientas});
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // ClientPanel
            this.ClientPanel.Controls.Add(this.panelDatos);
            // panelDatos
            this.panelDatos.Controls.Add(this.labelNumProveedor);
            this.panelDatos.Controls.Add(this.textBoxNumProveedor);
            this.panelDatos.Controls.Add(this.labelRFC);
            this.panelDatos.Controls.Add(this.textBoxRFC);
            this.panelDatos.Controls.Add(this.labelProveedor);
            this.panelDatos.Controls.Add(this.textBoxProveedor);
            this.panelDatos.Controls.Add(this.labelMotivo);
            this.panelDatos.Controls.Add(this.textBoxMotivo);
            this.panelDatos.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDatos.Height = 132;
            this.labelNumProveedor.AutoSize = true;
            this.labelNumProveedor.Location = new System.Drawing.Point(12, 15);
            this.labelNumProveedor.Text = "Num. Proveedor";
            this.textBoxNumProveedor.Location = new System.Drawing.Point(160, 12);
            this.textBoxNumProveedor.Size = new System.Drawing.Size(400, 20);
            this.labelRFC.AutoSize = true;
            this.labelRFC.Location = new System.Drawing.Point(12, 45);
            this.labelRFC.Text = "RFC";
            this.textBoxRFC.Location = new System.Drawing.Point(160, 42);
            this.textBoxRFC.Size = new System.Drawing.Size(400, 20);
            this.labelProveedor.AutoSize = true;
            this.labelProveedor.Location = new System.Drawing.Point(12, 75);
            this.labelProveedor.Text = "Proveedor";
            this.textBoxProveedor.Location = new System.Drawing.Point(160, 72);
            this.textBoxProveedor.Size = new System.Drawing.Size(400, 20);
            this.labelMotivo.AutoSize = true;
            this.labelMotivo.Location = new System.Drawing.Point(12, 105);
            this.labelMotivo.Text = "Motivo Exclusión";
            this.textBoxMotivo.Location = new System.Drawing.Point(160, 102);
            this.textBoxMotivo.Size = new System.Drawing.Size(400, 20);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemGuardar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemGuardar
            this.barButtonItemGuardar.Caption = "Guardar";
            this.barButtonItemGuardar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemGuardar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemGuardar_ItemClick);
            // xIPC100037
            this.ClientSize = new System.Drawing.Size(600, 350);
            this.Name = "xIPC100037";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Agregar Proveedor Excluido";
            this.Load += new System.EventHandler(this.xIPC100037_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemGuardar;
        private System.Windows.Forms.Panel panelDatos;
        private System.Windows.Forms.Label labelNumProveedor;
        private System.Windows.Forms.TextBox textBoxNumProveedor;
        private System.Windows.Forms.Label labelRFC;
        private System.Windows.Forms.TextBox textBoxRFC;
        private System.Windows.Forms.Label labelProveedor;
        private System.Windows.Forms.TextBox textBoxProveedor;
        private System.Windows.Forms.Label labelMotivo;
        private System.Windows.Forms.TextBox textBoxMotivo;
    }
}
