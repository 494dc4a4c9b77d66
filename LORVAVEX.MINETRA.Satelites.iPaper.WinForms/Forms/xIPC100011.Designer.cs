namespace LORVAVEX.MINETRA.Satelites.iPaper.WinForms.Forms
{
    partial class xIPC100011
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ribbonPageHerramientas = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupOpciones = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItemGuardar = new DevExpress.XtraBars.BarButtonItem();
            this.panelDatos = new System.Windows.Forms.Panel();
            this.labelDirImportacionSAP = new System.Windows.Forms.Label();
            this.textBoxDirImportacionSAP = new System.Windows.Forms.TextBox();
            this.labelDirProcesadosSAP = new System.Windows.Forms.Label();
            this.textBoxDirProcesadosSAP = new System.Windows.Forms.TextBox();
            this.labelDirErrorSAP = new System.Windows.Forms.Label();
            this.textBoxDirErrorSAP = new System.Windows.Forms.TextBox();
            this.labelDirImportacionB2B = new System.Windows.Forms.Label();
            this.textBoxDirImportacionB2B = new System.Windows.Forms.TextBox();
            this.labelDirProcesadosB2B = new System.Windows.Forms.Label();
            this.textBoxDirProcesadosB2B = new System.Windows.Forms.TextBox();
            this.labelDirErrorB2B = new System.Windows.Forms.Label();
            this.textBoxDirErrorB2B = new System.Windows.Forms.TextBox();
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
            this.panelDatos.Controls.Add(this.labelDirImportacionSAP);
            this.panelDatos.Controls.Add(this.textBoxDirImportacionSAP);
            this.panelDatos.Controls.Add(this.labelDirProcesadosSAP);
            this.panelDatos.Controls.Add(this.textBoxDirProcesadosSAP);
            this.panelDatos.Controls.Add(this.labelDirErrorSAP);
            this.panelDatos.Controls.Add(this.textBoxDirErrorSAP);
            this.panelDatos.Controls.Add(this.labelDirImportacionB2B);
            this.panelDatos.Controls.Add(this.textBoxDirImportacionB2B);
            this.panelDatos.Controls.Add(this.labelDirProcesadosB2B);
            this.panelDatos.Controls.Add(this.textBoxDirProcesadosB2B);
            this.panelDatos.Controls.Add(this.labelDirErrorB2B);
            this.panelDatos.Controls.Add(this.textBoxDirErrorB2B);
            this.panelDatos.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDatos.Height = 192;
            this.labelDirImportacionSAP.AutoSize = true;
            this.labelDirImportacionSAP.Location = new System.Drawing.Point(12, 15);
            this.labelDirImportacionSAP.Text = "Importación SAP";
            this.textBoxDirImportacionSAP.Location = new System.Drawing.Point(160, 12);
            this.textBoxDirImportacionSAP.Size = new System.Drawing.Size(400, 20);
            this.labelDirProcesadosSAP.AutoSize = true;
            this.labelDirProcesadosSAP.Location = new System.Drawing.Point(12, 45);
            this.labelDirProcesadosSAP.Text = "Procesados SAP";
            this.textBoxDirProcesadosSAP.Location = new System.Drawing.Point(160, 42);
            this.textBoxDirProcesadosSAP.Size = new System.Drawing.Size(400, 20);
            this.labelDirErrorSAP.AutoSize = true;
            this.labelDirErrorSAP.Location = new System.Drawing.Point(12, 75);
            this.labelDirErrorSAP.Text = "Error SAP";
            this.textBoxDirErrorSAP.Location = new System.Drawing.Point(160, 72);
            this.textBoxDirErrorSAP.Size = new System.Drawing.Size(400, 20);
            this.labelDirImportacionB2B.AutoSize = true;
            this.labelDirImportacionB2B.Location = new System.Drawing.Point(12, 105);
            this.labelDirImportacionB2B.Text = "Importación B2B";
            this.textBoxDirImportacionB2B.Location = new System.Drawing.Point(160, 102);
            this.textBoxDirImportacionB2B.Size = new System.Drawing.Size(400, 20);
            this.labelDirProcesadosB2B.AutoSize = true;
            this.labelDirProcesadosB2B.Location = new System.Drawing.Point(12, 135);
            this.labelDirProcesadosB2B.Text = "Procesados B2B";
            this.textBoxDirProcesadosB2B.Location = new System.Drawing.Point(160, 132);
            this.textBoxDirProcesadosB2B.Size = new System.Drawing.Size(400, 20);
            this.labelDirErrorB2B.AutoSize = true;
            this.labelDirErrorB2B.Location = new System.Drawing.Point(12, 165);
            this.labelDirErrorB2B.Text = "Error B2B";
            this.textBoxDirErrorB2B.Location = new System.Drawing.Point(160, 162);
            this.textBoxDirErrorB2B.Size = new System.Drawing.Size(400, 20);
            // ribbonPageHerramientas
            this.ribbonPageHerramientas.Groups.Add(this.ribbonPageGroupOpciones);
            this.ribbonPageHerramientas.Text = "Herramientas";
            this.ribbonPageGroupOpciones.ItemLinks.Add(this.barButtonItemGuardar);
            this.ribbonPageGroupOpciones.Text = "Opciones";
            // barButtonItemGuardar
            this.barButtonItemGuardar.Caption = "Guardar";
            this.barButtonItemGuardar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemGuardar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemGuardar_ItemClick);
            // xIPC100011
            this.ClientSize = new System.Drawing.Size(600, 350);
            this.Name = "xIPC100011";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuración de Directorios";
            this.Load += new System.EventHandler(this.xIPC100011_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHerramientas;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupOpciones;
        private DevExpress.XtraBars.BarButtonItem barButtonItemGuardar;
        private System.Windows.Forms.Panel panelDatos;
        private System.Windows.Forms.Label labelDirImportacionSAP;
        private System.Windows.Forms.TextBox textBoxDirImportacionSAP;
        private System.Windows.Forms.Label labelDirProcesadosSAP;
        private System.Windows.Forms.TextBox textBoxDirProcesadosSAP;
        private System.Windows.Forms.Label labelDirErrorSAP;
        private System.Windows.Forms.TextBox textBoxDirErrorSAP;
        private System.Windows.Forms.Label labelDirImportacionB2B;
        private System.Windows.Forms.TextBox textBoxDirImportacionB2B;
        private System.Windows.Forms.Label labelDirProcesadosB2B;
        private System.Windows.Forms.TextBox textBoxDirProcesadosB2B;
        private System.Windows.Forms.Label labelDirErrorB2B;
        private System.Windows.Forms.TextBox textBoxDirErrorB2B;
    }
}
